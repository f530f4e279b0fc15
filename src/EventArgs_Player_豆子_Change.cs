/*
 * Broadcasts a change in the player's 豆子 count through the event manager, with current, changed
 * and maximum values as ints.
 */
using BELTELIO;
using UnityEngine;
public class EventArgs_Player_豆子_Change:BELTELIO_EventArgs
{
    /// <summary>
    /// Listeners must subscribe with this same property; the id comes from the type, so each args
    /// class is keyed separately.
    /// </summary>
    public static int _EventID => typeof(EventArgs_Player_豆子_Change).GetHashCode();
    public int _当前Val { get; private set; }
    public int _变动Val { get; private set; }
    public int _最大Val { get; private set; }
    
    public static void Trigger(int 当前Val,int 变动Val,int 最大Val)
    {
        var args=new EventArgs_Player_豆子_Change();
            args._当前Val=当前Val;
            args._变动Val=变动Val;
            args._最大Val=最大Val;
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Trigger(_EventID, args);
    }
}
