/*
 * Broadcasts a map switch as an event with no payload, keyed by _EventID, through the event
 * manager.
 */
using BELTELIO;
using UnityEngine;
public class EventArgs_切换地图:BELTELIO_EventArgs
{
    public static int _EventID => typeof(EventArgs_切换地图).GetHashCode();
    
    public static void Trigger()
    {
        var args=new EventArgs_切换地图();
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Trigger(_EventID, args);
    }
}
