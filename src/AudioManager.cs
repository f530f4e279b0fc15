/*
 * Plays music and sound effects by name. Start fills a name-to-clip dictionary from the audio list
 * held by MyDataManager. Most public methods then pass a fixed name to one of three private
 * players, one per AudioSource. Music replaces the clip on the BGM source, while effects use
 * PlayOneShot so they can overlap on the SFX or UI source. A name missing from the dictionary only
 * logs an error. Start must have run before any play call, or every lookup misses because the
 * dictionary is still empty.
 */
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

public class AudioManager:BELTELIO_MonoSingleton<AudioManager>
{
    public AudioSource _AudioS_BGM;
    public AudioSource _AudioS_UISFX;
    public AudioSource _AudioS_SFX;
    /// <summary>
    /// Keys are the names from the data list. Several wrappers can reach the same clip: both
    /// F_Play_SFX_Boss攻击 and F_Play_SFX_小妖攻击 use 刀狼砍击, and F_Ani_Play_呱呱跳 and F_Play_SFX_玩家_跳跃_翻滚
    /// both use 跳跃.
    /// </summary>
    Dictionary<string,AudioClip> _Dict_Name_AudioC=new Dictionary<string,AudioClip>();
    void Start()
    {
        // Only the BGM and UI sources ignore AudioListener.pause. Music and UI sounds keep playing
        // while the listener is paused, but world effects on _AudioS_SFX stop.
        _AudioS_BGM.ignoreListenerPause = true;
        _AudioS_UISFX.ignoreListenerPause = true;
        var audios = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_Audio._List_Audio;
        foreach (var item in audios)
        {
            // Dictionary.Add throws on a repeated name, which would end Start at that entry and
            // leave the later clips unloaded.
            _Dict_Name_AudioC.Add(item._音效名,item._音效);
        }
    }

    /// <summary>
    /// Assigning the clip and calling Play restarts the source, so calling this with the track
    /// already playing starts it again from the beginning.
    /// </summary>
    void F_PlayBGM(string audioName)
    {
        if(_Dict_Name_AudioC.TryGetValue(audioName,out var audioC))
        {
            _AudioS_BGM.clip = audioC;
            _AudioS_BGM.Play();
        }else
        {
            Debug.LogError("没有BGM>>" + audioName);
        }
    }

    /// <summary>
    /// PlayOneShot layers the clip over whatever is already sounding on the source instead of
    /// replacing it, so rapid hits stack.
    /// </summary>
    void F_PlaySFX(string audioName)
    {
        if(_Dict_Name_AudioC.TryGetValue(audioName,out var audioC))
        {
            _AudioS_SFX.PlayOneShot(audioC);
        }else
        {
            Debug.LogError("没有音效>>" + audioName);
        }
    }
    /// <summary>
    /// Same lookup as F_PlaySFX, but it plays on the UI source, which keeps sounding during a
    /// listener pause.
    /// </summary>
    void F_PlayUISFX(string audioName)
    {
        if(_Dict_Name_AudioC.TryGetValue(audioName,out var audioC))
        {
            _AudioS_UISFX.PlayOneShot(audioC);
        }else
        {
            Debug.LogError("没有音效>>" + audioName);
        }
    }
    #region BGM
    public void F_Play_BGM_云宫迅音()
    {
        F_PlayBGM("云宫迅音_8bit版片段_2");
    }
    public void F_Play_BGM_云宫迅音_战斗()
    {
        F_PlayBGM("云宫迅音 战斗");
    }
    public void F_Play_BGM_黑神话_悟空()
    {
        F_PlayBGM("黑神话_悟空");
    }
    public void F_Play_BGM_广智BGM()
    {
        F_PlayBGM("广智小曲");
    }
    public void F_Play_BGM_陕北说书()
    {
        F_PlayBGM("陕北说书");
    }
    public void F_Play_BGM_主题曲()
    {
        F_PlayBGM("主题曲");
    }
    #endregion

    #region WorldEffect
    public void F_Play_SFX_虎先锋近战1()
    {
        F_PlaySFX("虎先锋近战1");
    }

    public void F_Play_SFX_虎先锋近战2()
    {
        F_PlaySFX("虎先锋近战2");
    }

    public void F_Play_SFX_虎先锋近战3()
    {
        F_PlaySFX("虎先锋近战3");
    }

    public void F_Play_SFX_虎先锋直拳()
    {
        F_PlaySFX("虎先锋直拳");
    }

    public void F_Play_SFX_呱呱跳砸()
    {
        F_PlaySFX("呱呱跳砸");
    }

    public void F_Play_SFX_呱呱电流()
    {
        F_PlaySFX("呱呱电流");
    }

    public void F_Play_SFX_呱呱释放电球()
    {
        F_PlaySFX("呱呱释放电球");
    }

    public void F_Ani_Play_呱呱跳()
    {
        F_PlaySFX("跳跃");
    }

    public void F_Play_SFX_大风车()
    {
        F_PlaySFX("广智大风车");
    }

    public void F_Play_SFX_砸地()
    {
        F_PlaySFX("砸地");
    }

    public void F_Play_SFX_Boss攻击()
    {
        F_PlaySFX("刀狼砍击");
    }

    public void F_Play_SFX_爆炸()
    {
        F_PlaySFX("爆炸");
    }
    public void F_Play_SFX_小妖攻击()
    {
        F_PlaySFX("刀狼砍击");
    }
    public void F_Play_SFX_小妖死亡()
    {
        F_PlaySFX("小妖死亡");
    }
    public void F_Play_SFX_小呱呱攻击()
    {
        F_PlaySFX("小呱呱攻击");
    }
    public void F_Play_SFX_小呱呱死亡()
    {
        F_PlaySFX("小呱呱死亡");
    }
    public void F_Play_SFX_弓狼射箭()
    {
        F_PlaySFX("弓狼射箭");
    }

    public void F_Play_SFX_虎先锋咆哮()
    {
        F_PlaySFX("虎先锋咆哮");
    }

    public void F_Play_SFX_弹反()
    {
        F_PlaySFX("弹反");
    }

    public void F_Play_SFX_拔刀()
    {
        F_PlaySFX("拔刀");
    }
    public void F_Play_SFX_波浪咆哮()
    {
        F_PlaySFX("波浪咆哮");
    }

    /// <summary>
    /// Unlike the other effects, this clones _AudioS_SFX as a child of this object and plays the
    /// clip on the copy. The caller gets its own source it can stop or destroy. Each call makes
    /// another copy. It returns null when the clip is missing.
    /// </summary>
    public AudioSource F_GO_Play_SFX_金池长老入场()
    {
        if (_Dict_Name_AudioC.TryGetValue("金池开场语音", out var audioC))
        {
         AudioSource     pfb_AudioS=Instantiate(_AudioS_SFX, transform);
         pfb_AudioS.clip = audioC;  pfb_AudioS.Play();
        return    pfb_AudioS;
        }
        else
        {
            Debug.LogError("没有音效>>" + "金池开场语音");
            return null;
        }

        
    }
    #endregion

    #region Skill

    public void F_Play_SFX_广智闪避()
    {
        F_PlaySFX("广智闪避");
    }

    public void F_Play_SFX_破隐一击()
    {
        F_PlaySFX("破隐一击");
    }

    public void F_Play_SFX_分身()
    {
        F_PlaySFX("分身");
    }

    public void F_Play_SFX_打碎罐子()
    {
        F_PlaySFX("罐子");
    }
    public void F_Play_SFX_反弹箭()
    {
        F_PlaySFX("反 弹箭");
    }
    public void F_Play_SFX_收集灵韵()
    {
        F_PlaySFX("收集灵韵");
    }
    #endregion
    #region Player
    public void F_Play_SFX_玩家_轻攻击()
    {
        F_PlaySFX("轻击");
    }

    public void F_Play_SFX_玩家_重攻击()
    {
        F_PlaySFX("重击");
    }
    public void F_Play_SFX_玩家_喝酒()
    {
        F_PlaySFX("喝药时");
    }
    public void F_Play_SFX_玩家_完美闪避()
    {
        F_PlaySFX("完美闪避");
    }
    public void F_Play_SFX_玩家_定身术()
    {
        F_PlaySFX("定身");
    }
    public void F_Play_SFX_玩家_死亡()
    {
        F_PlaySFX("死亡");
    }
    public void F_Play_SFX_玩家_跳跃_翻滚()
    {
        F_PlaySFX("跳跃");
    }
    public void F_Play_SFX_玩家_蓄力加豆子时()
    {
        F_PlaySFX("蓄力加豆子");
    }
    public void F_Play_SFX_玩家_力竭()
    {
        F_PlaySFX("错误");
    }

    public void F_Play_SFX_玩家_蓄力时()
    {
        F_PlaySFX("蓄力时");
    }
    public void F_Play_SFX_玩家_等级()
    {
        F_PlaySFX("升级"); 
    }
    /// <summary>
    /// This player action goes through the UI source, so it still sounds while the listener is
    /// paused.
    /// </summary>
    public void F_Play_SFX_玩家_上香()
    {
        F_PlayUISFX("上香"); 
    }
    public void F_Play_SFX_玩家_敲钟()
    {
        F_PlaySFX("敲钟"); 
    }
    public void F_Play_SFX_玩家_精魄()
    {
    }
    public void F_Play_SFX_玩家_变身广智()
    {
        F_PlaySFX("变身广智"); 
    }
    #endregion
    #region UI

    public void F_Play_UISFX_点击()
    {
        F_PlayUISFX("点击"); 
    }
    public void F_Play_UISFX_三连()
    {
        F_PlayUISFX("三连"); 
    }
    public void F_Play_UISFX_使用筋斗云()
    {
        F_PlayUISFX("筋斗云"); 
    }
    #endregion
}
