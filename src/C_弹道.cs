/*
 * Implements a projectile that flies at a set velocity and hits IBeAttack objects whose _阵营
 * differs from its own. Spawners call one F_Init overload after instantiating it to set velocity,
 * damage and an optional excluded target, and each overload registers F_销毁 with the timer manager
 * with a 5f argument. OnEnable clears the hit set and subscribes F_销毁 to the EventArgs_切换地图 and
 * EventArgs_回到主页 events, and OnDestroy removes those same two handlers. Subclasses change behavior
 * by overriding F_Init or _命中销毁.
 */
using System;
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

public class C_弹道 : MonoBehaviour
{
    public float _击退力度 = 5;
    [SerializeField] protected Rigidbody2D _RB2D;
    [SerializeField] protected Collider2D _Col2D;
    public int _阵营;
    public float _伤害 = 10;
    public float _僵直伤害;

    public bool _是远程伤害 = true;
    public bool _能被反弹;


    public event Action _攻击命中回调 = () => { };

    /// <summary>
    /// Holds the targets this instance has already hit, so a projectile that does not die on hit
    /// damages each target once, and the 排除对象 passed to F_Init is skipped.
    /// </summary>
    protected HashSet<IBeAttack> _Hash_本次受击人员 = new HashSet<IBeAttack>();

    protected virtual bool _命中销毁
    {
        get { return true; }
    }

    public float _speed = 20;

    public virtual void F_Init(Vector2 dir)
    {
        // With a unit dir such as (1,0) and _speed 20 the velocity is (20,0); a longer dir scales
        // the speed as well.
        _RB2D.velocity = dir * _speed;

        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, this.GetHashCode(), 5f, F_销毁);

    }
    public virtual void F_Init(Vector2 dir, float 攻击力)
    {
        _RB2D.velocity = dir * _speed;
        _伤害 = 攻击力;
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this,this.GetHashCode(), 5f, F_销毁);
    }
    public virtual void F_Init(Vector2 dir, float 攻击力, IBeAttack 排除对象)
    {
        if (排除对象 != null)
        {
            // Callers run F_Init after Instantiate, by which time OnEnable has already cleared the
            // set, so this entry stays.
            _Hash_本次受击人员.Add(排除对象);
        }

        _RB2D.velocity = dir * _speed;
        _伤害 = 攻击力;

        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this,this.GetHashCode(), 5f, F_销毁);
    }


    protected void F_销毁()
    {
        Destroy(gameObject);

    }
    protected void F_销毁(BELTELIO_EventArgs args)
    {
        Destroy(gameObject);
    }

    protected void OnEnable()
    {
        _Hash_本次受击人员.Clear();
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_切换地图._EventID, F_销毁);
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_回到主页._EventID, F_销毁);
    }
    protected void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_切换地图._EventID, F_销毁);
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_回到主页._EventID, F_销毁);
    }



    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.TryGetComponent<IBeAttack>(out var item))
        {
            //取消友军
            if (item._阵营 == _阵营)
            {
                return;
            }

            if (_Hash_本次受击人员.Contains(item))
            {
                return;
            }

            // The callback fires before damage is applied and before the destroy or bounce
            // decision.
            _攻击命中回调.Invoke();

            _Hash_本次受击人员.Add(item);

            if (item != null)
            {
                item.BeAttack(_伤害, _僵直伤害, _击退力度, transform.position, _是远程伤害);
            }


            //远程攻击反弹
            if (_是远程伤害 && _能被反弹 && item._开启反弹弹道)
            {
                // A bounceable hit reverses with 70% chance: velocity flips, _伤害 triples (10
                // becomes 30) and the projectile takes the reflector's _阵营, so the same-_阵营 check
                // now skips the reflector and its side. Otherwise the projectile is destroyed. In
                // both cases the target has already taken damage above.
                if (UnityEngine.Random.value < 0.7f)
                {
                    _RB2D.velocity *= -1;
                    _伤害 *= 3;
                    _阵营 = item._阵营;
                    AudioManager.Instance.F_Play_SFX_反弹箭();
                    return;
                }
                else
                {
                    Destroy(gameObject);
                    return;
                }
                


            }

            if (_命中销毁)
            {
                Destroy(gameObject);
            }

           
        }
    }
}
