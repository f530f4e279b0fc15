/*
 * Effect base that destroys its own GameObject when the map-switch event fires, subscribing in
 * Start and unsubscribing in OnDestroy; F_Ani_Play_爆炸 plays the explosion sound.
 */
using BELTELIO;
using UnityEngine;

public class C_特效 : MonoBehaviour
{
    public void Start()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_切换地图._EventID, F_On_Event_切换地图);
    }
    private void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_切换地图._EventID, F_On_Event_切换地图);
    }
    public void F_Ani_Play_爆炸()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_爆炸();
    }
    void F_On_Event_切换地图(BELTELIO_EventArgs args)
    {
        Destroy(gameObject);
    }
}
