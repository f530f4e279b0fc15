/*
 * Boss chase state that times out every _間隔 seconds. Each entry counts a tick and faces the
 * target. It stands still when within 6 units; otherwise it heads for a point 3 to 5 units from
 * the target on the boss's side. OnUpdate eases velocity toward that course until the timer runs
 * out, then uses F_判断出手 to switch to 攻击 or re-enter 追击. Attack desire, read once in Init, sets the
 * tick range after which an attack is chosen.
 */
using UnityEngine;

public class EnemyState_Boss_追击 : EnemyState_Boss
{
    [SerializeField] protected float _MoveSpeed = 8;
    [SerializeField] protected UnityEngine.Vector2 _MoveDirSpeed;
    [SerializeField] protected float 期望 = 5;
    [SerializeField] protected float _间隔 = 0.2f;
    [SerializeField] protected int _Min追击判定次数 = 5, _Max追击判定次数 = 10;
    [SerializeField] protected int _累计追击判定次数; // 0-10 随机出手判断次数 - 不会一直待机攻击
    
    public override EnemyState_Boss Init(Enemy_StateData_Boss data)
    {
        base.Init(data);
        F_计算攻击欲望();
        return this;
    }

    public void F_计算攻击欲望()
    {
        float _欲望 = _Data._攻击欲望;
        // Desire 100 gives fk = 0, so _Min追击判定次数 = 2 and _Max追击判定次数 = 5. With 期望 5, 间隔 0.2
        // and desire 50, fk = 7.5, so _Min追击判定次数 = 5 and _Max追击判定次数 = 10.
        var fk = 期望 * 0.6f * (1 - _欲望 / 100) / _间隔;
        _Min追击判定次数 = 2 + Mathf.CeilToInt(fk / 3);
        _Max追击判定次数 = 5 + Mathf.CeilToInt(fk / 3 * 2);
    }
    
    public override void OnEnter()
    {
        // Counted on each entry; within this class the count is reset only when F_判断出手 chooses an
        // attack.
        _累计追击判定次数++;
        var pos = _Mono.transform.position;
        Vector2 targetPos = _Data._Pos_追击目标位置;
        _Timer = _间隔;

        _Mono.transform.localScale = new Vector3(targetPos.x > pos.x ? 1 : -1, 1, 1);
        
        // Within 6 units the boss does not close in further, and velocity is steered toward zero.
        if (Vector2.Distance(pos, targetPos) < 6)
        {
            _Ani.Play("站立");
            _MoveDirSpeed = Vector2.zero;
        }
        else
        {
            _Ani.Play("移动");

            // Picks a point 3 to 5 units past the target toward the boss, with up to 0.5 units of
            // vertical jitter. For example, a boss at x 10 and a target at x 0 give a point at x 3
            // to 5.
            Vector2 targetPos1 = targetPos + new Vector2((targetPos.x < pos.x ? 1 : -1) * Random.Range(3f, 5f), Random.Range(-0.5f, 0.5f));
            _MoveDirSpeed = (targetPos1 - (Vector2)pos).normalized * _MoveSpeed;
            // The movement marker is placed on the same point the velocity aims at.
            _Mono组件._Tsf_移动目标.transform.position = targetPos1;
        }
    }


    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;

        if (_Timer <= 0)
        {
            if (F_判断出手())
            {
                _Mono.ChangeState(EnemyStateName_Type.攻击);
            }
            else
            {
                _Mono.ChangeState(EnemyStateName_Type.追击);
            }
        }
        else
        {
            // The lerp factor is 10.9 × deltaTime, so at 60 fps about 18% of the gap to
            // _MoveDirSpeed closes each frame. No steering happens on the frame the timer expires.
            _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDirSpeed, Time.deltaTime * 10.9f);
        }
    }

    private bool F_判断出手()
    {
        // The integer Random.Range excludes its upper bound, so the threshold is drawn from
        // _Min追击判定次数 to _Max追击判定次数 - 1. An attack happens once the tick count exceeds it.
        if (_累计追击判定次数 > Random.Range(_Min追击判定次数, _Max追击判定次数))
        {
            _累计追击判定次数 = 0;
            return true;
        }

        return false;
    }
}
