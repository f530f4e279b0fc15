/*
 * Broadcasts a change in the player's 化形 蓄力 through the event manager, with the current, changed
 * and maximum values as floats.
 */
using BELTELIO;
using UnityEngine;
public class EventArgs_Player_化形_蓄力_Change:BELTELIO_EventArgs
{
    /// <summary>
    /// Listeners must subscribe with this same property; the id comes from the type, so each args
    /// class is keyed separately.
    /// </summary>
    public static int _EventID => typeof(EventArgs_Player_化形_蓄力_Change).GetHashCode();
    public float _当前Val { get; private set; }
    public float _变动Val { get; private set; }
    public float _最大Val { get; private set; }
    
    public static void Trigger(float 当前Val,float 变动Val,float 最大Val)
    {
        var args=new EventArgs_Player_化形_蓄力_Change();
            args._当前Val=当前Val;
            args._变动Val=变动Val;
            args._最大Val=最大Val;
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Trigger(_EventID, args);
    }
}
