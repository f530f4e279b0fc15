/*
 * An event that carries a current, a changed and a maximum value. Trigger fills a new instance and
 * sends it through the event manager under _EventID, the hash code of this type, which subscribers
 * read as the same key.
 */
using BELTELIO;

/// <summary>
/// 玩家生命改变
/// 前提条件：一定有变化，否则不通知
/// </summary>
public class EventArgs_Player_化形_生命_Change : BELTELIO_EventArgs
{
    public static int _EventID
    {
        get { return typeof(EventArgs_Player_化形_生命_Change).GetHashCode(); }
    }
    public float _当前Val { get; private set; }
    public float _变动Val { get; private set; }
    public float _最大Val { get; private set; }
    public static void Trigger(float 当前Val, float 变动Val, float 最大Val)
    {
        EventArgs_Player_化形_生命_Change eventArgs = new EventArgs_Player_化形_生命_Change();
        eventArgs._当前Val = 当前Val;
        eventArgs._变动Val = 变动Val;
        eventArgs._最大Val = 最大Val;
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Trigger(_EventID, eventArgs);
    }
}
