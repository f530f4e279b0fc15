using UnityEngine;

/// <summary>
/// 狼剑客站立状态
/// </summary>
public class EnemyState_狼剑客_站立 : EnemyState_狼剑客
{
    public override void OnEnter()
    {
         _Ani.Play("站立");
        _Rb2D.velocity = Vector2.zero;

        //得到站立时间
        _Timer = Random.Range(0.5f, 2f);
    }
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        // A chase takes priority each frame over the timer's wander.
        if (_Data._Is追击中) ChangeState(EnemyStateName_Type.追击);
        else if (_Timer <= 0)
        {
            ChangeState(EnemyStateName_Type.散步);


        }
    }
}
