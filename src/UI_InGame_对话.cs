/*
 * Plays a dialogue as a coroutine: each line sets the speaker's box sprite and name, then types
 * the text out one character per interval on unscaled time. Any key during typing jumps to the
 * full line, and a further key press moves on. After the last line the panel fades out and the end
 * callback runs a frame later.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_对话 : UIBase
{
    public float _打字间隔 = 0.2f;
    public Image _Img_对话框;
    public Text _Text_说话的人Name;
    public Text _Text_对话文本;

    private Coroutine _Cor_对话;

    public void F_开始对话(SO_Item_对话_一条对话 对话_一条对话,System.Action UI结束回调)
    {
        // Stops an earlier dialogue so two coroutines do not write the same texts.
        if (_Cor_对话!=null)
        {
            StopCoroutine(_Cor_对话);
        }
        _Cor_对话 = StartCoroutine(Cor_对话(对话_一条对话, UI结束回调));
    }
    public void F_关闭对话()
    {
        if (_Cor_对话!=null)
        {
            StopCoroutine(_Cor_对话);
            _Cor_对话 = null;
        }
       
    }

    IEnumerator Cor_对话(SO_Item_对话_一条对话 对话_一条对话, System.Action UI结束回调)
    {
        SO_Data_对话 Data_对话 = BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_对话;
        _Img_对话框.sprite = Data_对话.F_得到对话框(Enum_对话框.旁白);
        _Text_说话的人Name.text = "";
        _Text_对话文本.text = "";
        _CG.blocksRaycasts = true;
        _CG.DOFade(1, 0.3f).SetUpdate(true);
        foreach (var 对话内容 in 对话_一条对话._List_对话内容)
        {
            yield return null;
            _Img_对话框.sprite = Data_对话.F_得到对话框(对话内容._对话框ID);
            _Text_说话的人Name.text = 对话内容._对话框ID.ToString() + ":";
            string 最终文本 = 对话内容._Text;
            bool canNext = false;

            for (int i = 0; i < 最终文本.Length; i++)
            {
                float timer = 0;
                while (true)
                {
                    timer += Time.unscaledDeltaTime;
                    if (timer>= _打字间隔) break;
                    else
                    {
                        if (BELTELIO.BELTELIO_MonoSingleton<MyInputManager>.Instance._HMLInput.HMLPaly.AnyKeyDown.WasPressedThisFrame())
                        {
                            canNext = true;
                        }
                        yield return null;
                    }
                    
                }
                if (canNext) break;
                else
                {
                    // Substring(0, i) shows i characters, one behind the loop index; the full text
                    // is set once the loop ends.
                    _Text_对话文本.text = 最终文本.Substring(0, i);
                }
            }

            _Text_对话文本.text = 最终文本;
            // Yielding one frame puts the wait for the advancing key press in a later frame than
            // the one where the full line was set.
            yield return null;

            while (true)
            {
              if(BELTELIO.BELTELIO_MonoSingleton<MyInputManager>.Instance._HMLInput.HMLPaly.AnyKeyDown.WasPressedThisFrame())
                {
                    break;
                }
                else
                {
                    yield return null;
                }
            }

            

        }
        // Cleared before the fade so that a later F_关闭对话 finds nothing to stop.
        _Cor_对话 = null;
        _CG.blocksRaycasts = false;
        _CG.DOFade(0, 0.3f).SetUpdate(true);
        yield return null;
        UI结束回调();
    }



}
