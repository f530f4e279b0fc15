/*
 * Broadcasts a return to the main page as an event with no payload, keyed by _EventID.
 */
using BELTELIO;
using UnityEngine;
public class EventArgs_回到主页:BELTELIO_EventArgs
{
    public static int _EventID => typeof(EventArgs_回到主页).GetHashCode();
    
    public static void Trigger()
    {
        var args=new EventArgs_回到主页();
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Trigger(_EventID, args);
    }
}
