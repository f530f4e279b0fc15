/*
 * Dodge roll: a fixed-speed dash with the player unable to be hit for the whole roll. A
 * perfect-dodge flag stays open only for the first 0.175 s. OnExit restores drag, hit state and
 * layer collision.
 */
using UnityEngine;

public class PlayerState_翻滚 : Player_StateBase
{
    public PlayerState_翻滚()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.闪避);
    }
    public override void OnEnter()
    {
        _EnterDrag = _Rb2D.drag;
        // Zero drag keeps the speed of 13 constant through the 0.315 s roll; the old drag value is
        // restored on exit.
        _Rb2D.drag = 0;
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("翻滚");
        // With no input direction the roll goes the way the player faces; otherwise it follows
        // _Dir.
        if (_Data._Dir == Vector2.zero)
        {
            _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 13, 0);
        }
        else
        {
            _Rb2D.velocity = _Data._Dir * 13;

        }


        _Data._触发完美闪避 = true;
        _Data._可以受击 = false;
        _完美闪避触发时间timer = _完美闪避触发时间;
        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_跳跃_翻滚();

        _Timer = 0.315f;

        _NextState = Player_StateName_Type.正常移动;
        _Data._Curr气力 -= _Data_Player_招式系数._气力消耗;

        // Layers 6 and 3 stop colliding until OnExit. This is a physics-wide setting, so OnExit
        // must run to undo it.
        Physics2D.IgnoreLayerCollision(6, 3, true);
    }

    private float _EnterDrag;
    private float _完美闪避触发时间timer;
    private float _完美闪避触发时间 = 0.175f;
    public override void OnExit()
    {
        Physics2D.IgnoreLayerCollision(6, 3, false);
        _Rb2D.drag =_EnterDrag;
        _Data._触发完美闪避 = false;
        _Data._可以受击 = true;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        _完美闪避触发时间timer -= Time.deltaTime;
        // Closes the perfect-dodge window 0.175 s into the roll.
        if (_完美闪避触发时间timer <= 0 && _Data._触发完美闪避)
        {
            _Data._触发完美闪避 = false;
        }
    }
}
