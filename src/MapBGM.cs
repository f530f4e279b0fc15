/*
 * MapBGM plays a track through AudioManager when its object is enabled, chosen by _Enum_BGM_开始,
 * and another when it is disabled, chosen by _Enum_BGM_退出. NULL or any unlisted value plays
 * nothing.
 */
using BELTELIO;
using UnityEngine;

public class MapBGM : MonoBehaviour
{
    //这个地图开启和结束时的背景音乐
    public Enum_BGM _Enum_BGM_开始;
    public Enum_BGM _Enum_BGM_退出;

    private void OnEnable()
    {
        switch (_Enum_BGM_开始)
        {
            case Enum_BGM.NULL: break;
            case Enum_BGM.黑神话_悟空: AudioManager.Instance.F_Play_BGM_黑神话_悟空(); break;
            case Enum_BGM.云宫迅音: AudioManager.Instance.F_Play_BGM_云宫迅音(); break;
            case Enum_BGM.主题曲: AudioManager.Instance.F_Play_BGM_主题曲(); break;
            case Enum_BGM.陕北说书: AudioManager.Instance.F_Play_BGM_陕北说书(); break;
            default: break;
        }
    }

    /// <summary>
    /// Disabling a map object starts the exit track, so leaving a map can set the music that
    /// follows.
    /// </summary>
    private void OnDisable()
    {
        switch (_Enum_BGM_退出)
        {
            case Enum_BGM.NULL: break;
            case Enum_BGM.黑神话_悟空: AudioManager.Instance.F_Play_BGM_黑神话_悟空(); break;
            case Enum_BGM.云宫迅音: AudioManager.Instance.F_Play_BGM_云宫迅音(); break;
            case Enum_BGM.主题曲: AudioManager.Instance.F_Play_BGM_主题曲(); break;
            case Enum_BGM.陕北说书: AudioManager.Instance.F_Play_BGM_陕北说书(); break;
            default: break;
        }
    }
}
