/*
 * Chase variant that never walks toward the target. Each entry either leaps in a random direction
 * for 0.33 s, if the jump counter has gone negative and a 40% roll passes, or stands facing the
 * target for _间隔. Its OnUpdate sets no velocity and, when the timer ends, uses the inherited tick
 * range to choose 攻击 or 追击.
 */
using UnityEngine;

public class EnemyState_大呱呱_追击 : EnemyState_Boss_追击
{
    private int _前X次有跳跃;
    
    public override void OnEnter()
    {
        // Jump entries count toward the attack threshold too.
        _累计追击判定次数++;
        
        // The counter starts at 0 and drops by one on each standing entry, so the first jump is
        // possible from the second entry onward. After a jump it is 8, so at least nine standing
        // entries pass before the next jump can happen.
        if (_前X次有跳跃 < 0 && Random.value < 0.4f)
        {
            _前X次有跳跃 = 8;
            _Ani.Play("跳跃");
            var dir = Random.insideUnitCircle;
            _Mono.transform.localScale = new Vector3(dir.x > 0 ? 1 : -1, 1, 1);
            // insideUnitCircle has length at most 1, so the leap speed ranges from 0 to 40.
            _Rb2D.velocity = dir * 40;
            _Timer = 0.33f;
            return;
        }
        
        _Ani.Play("站立");
        _Rb2D.velocity = Vector2.zero;
        _前X次有跳跃--;
        var pos = _Mono.transform.position;
        Vector2 targetPos = _Data._Pos_追击目标位置;
        _Timer = _间隔;

        _Mono.transform.localScale = new Vector3(targetPos.x > pos.x ? 1 : -1, 1, 1);
    }

    public override void OnExit()
    {
        _Ani.Play("站立");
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
    }

    private bool F_判断出手()
    {
        if (_累计追击判定次数 > Random.Range(_Min追击判定次数, _Max追击判定次数))
        {
            _累计追击判定次数 = 0;
            return true;
        }

        return false;
    }
}
