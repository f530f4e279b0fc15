using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 近战攻击判定框：动画打开它时，对每个非己方的 IBeAttack 只打一次(重新打开后清空)，先回调再结算伤害，
/// 击退方向从攻击者的位置算起。
/// </summary>
public class C_攻击判断 : MonoBehaviour
{
    public int _阵营;
    public float _伤害 = 10;
    public float _僵直伤害;
    public float _击退力度 = 5;

    /// <summary> Starts with an empty handler, so Invoke never meets a null delegate. </summary>
    public event Action _攻击命中回调 = () => { };

    private readonly HashSet<IBeAttack> _Hash_本次受击人员 = new HashSet<IBeAttack>();

    /// <summary>
    /// The attacker is the nearest IBeAttack above this box; a free-standing box (such as a
    /// lightning strike) uses its own position.
    /// </summary>
    private Vector2 _攻击者位置
    {
        get
        {
            var 攻击者 = transform.parent != null ? transform.parent.GetComponentInParent<IBeAttack>() : null;
            return 攻击者 is Component c ? c.transform.position : transform.position;
        }
    }

    private void OnEnable()
    {
        _Hash_本次受击人员.Clear();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.gameObject.TryGetComponent<IBeAttack>(out var item)) return;
        //取消友军
        if (item._阵营 == _阵营) return;
        if (_Hash_本次受击人员.Contains(item)) return;
        _攻击命中回调.Invoke();
        _Hash_本次受击人员.Add(item);
        item.BeAttack(_伤害, _僵直伤害, _击退力度, _攻击者位置);
    }
}
