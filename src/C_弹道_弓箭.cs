/*
 * A projectile that points _Tsf_Model and _Tsf_影子 along dir after the two- and three-argument
 * F_Init. The one-argument overload leaves them unrotated.
 */
using UnityEngine;

public class C_弹道_弓箭 : C_弹道
{


    [SerializeField] protected Transform _Tsf_Model;
    [SerializeField] protected Transform _Tsf_影子;
    

    public override void F_Init(Vector2 dir, float 攻击力)
    {
        base.F_Init(dir, 攻击力);
        _Tsf_Model.right = dir;
        _Tsf_影子.right = dir;
    }

    public override void F_Init(Vector2 dir, float 攻击力, IBeAttack 排除对象)
    {
        base.F_Init(dir, 攻击力, 排除对象);
        _Tsf_Model.right = dir;
        _Tsf_影子.right = dir;
    }
}
