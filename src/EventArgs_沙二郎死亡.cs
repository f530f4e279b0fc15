/*
 * Broadcasts 沙二郎's death as an event with no payload, keyed by _EventID, through the event
 * manager.
 */
using BELTELIO;
using UnityEngine;
public class EventArgs_沙二郎死亡:BELTELIO_EventArgs
{
    public static int _EventID => typeof(EventArgs_沙二郎死亡).GetHashCode();
    
    public static void Trigger()
    {
        var args=new EventArgs_沙二郎死亡();
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Trigger(_EventID, args);
    }
}
