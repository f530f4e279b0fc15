/// <summary>
/// Base UI state with empty enter and exit hooks and two empty input handlers for the concrete
/// states to override.
/// </summary>
public class UIState_Base : BELTELIO.BELTELIO_State<UIState_Base, UIStateData>
{
    public override void OnEnter()
    {
        
    }

    public override void OnExit()
    {
        
    }

    public virtual void F_InGame_暂停游戏_继续游戏()
    {
        
    }

    public virtual void F_InGame_返回主页()
    {

    }
}
