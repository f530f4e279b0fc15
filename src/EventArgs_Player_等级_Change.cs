/*
 * Broadcasts the player's new 等级 through the event manager, carrying only the current value.
 */
using BELTELIO;
using UnityEngine;
public class EventArgs_Player_等级_Change:BELTELIO_EventArgs
{
    public static int _EventID => typeof(EventArgs_Player_等级_Change).GetHashCode();
    public float _当前Val { get; private set; }
    
    public static void Trigger(int 当前Val)
    {
        var args=new EventArgs_Player_等级_Change();
            // The int level is widened to float on assignment, so listeners read a float.
            args._当前Val=当前Val;
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Trigger(_EventID, args);
    }
}
