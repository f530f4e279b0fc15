/*
 * Runs the ascension phase. The boss turns its body collider into a trigger, marks itself
 * ascended, fades its halo sprites in and raises up to 12 zombies at random intervals. Once 12
 * have died, either by being hit or by reaching the boss, it fades the halos out and returns to
 * standing.
 */
using DG.Tweening;
using UnityEngine;
using static EnemyState_Boss;

public class EnemyState_金池_飞升 : EnemyState_Boss
{
    private Color _Co_功德金光;
    private Color _Co_光圈;
    public override EnemyState_Boss Init(Enemy_StateData_Boss data)
    {
        base.Init(data);
        // Keeps the authored colours so that each entry can fade the alpha from zero back up to
        // them.
        _Co_功德金光 = _Mono组件._SR_功德金光.color;
        _Co_光圈 = _Mono组件._SR_光圈.color;
        return this;
    }

    private int _最大生成数量 = 12;
    private bool _下次僵尸死亡后返回站立;
    private bool _特效已经关闭;
    private int _死亡僵尸数量;
    private bool _可以生成僵尸;
    private int _已经生成的数量;
    public override void OnEnter()
    {
        _Ani.Play("飞升");
        _死亡僵尸数量 = 0;
        _Mono组件._Co2D_自身碰撞器.isTrigger = true;
        _下次僵尸死亡后返回站立 = false;
        _Data._Is飞升 = true;
        _特效已经关闭 = false;
        _可以生成僵尸 = true;
        _已经生成的数量 = 0;
        _Timer = Random.Range(2f, 4f);

        Color 功德金光 = _Co_功德金光;
        Color 光圈 = _Co_光圈;
        功德金光.a = 0;
        光圈.a = 0;
        _Mono组件._SR_功德金光.color = 功德金光;
        _Mono组件._SR_光圈.color = 光圈;
        _Mono组件._SR_功德金光.DOFade(_Co_功德金光.a, 1f);
        _Mono组件._SR_光圈.DOFade(_Co_光圈.a, 1f);
        _Mono组件._GO_飞升光环.SetActive(true);
    }

    public override void OnExit()
    {
        _Mono组件._Co2D_自身碰撞器.isTrigger = false;
        _Data._Is飞升 = false;
        _Mono组件._GO_飞升光环.SetActive(false);
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            // Each tick waits a random 1 to 2.5 seconds. After the twelfth death, one tick fades
            // the halos and the next changes to standing.
            _Timer = Random.Range(1f, 2.5f);
            if (_下次僵尸死亡后返回站立)
            {
                if (_特效已经关闭)
                {
                    _Mono.ChangeState(EnemyStateName_Type.站立);
                }
                else
                {
                    _特效已经关闭 = true;
                    _Mono组件._SR_功德金光.DOFade(0, 1f);
                    _Mono组件._SR_光圈.DOFade(0, 1f);
                }
            }
            else
            {
                if (_可以生成僵尸)
                {
                    _已经生成的数量++;
                    // The twelfth spawn clears _可以生成僵尸, so no more zombies come this phase.
                    if (_已经生成的数量 >= _最大生成数量)
                    {
                        _可以生成僵尸 = false;
                    }
                    _Mono组件._僵尸生成器.F_生成一只僵尸(_Mono.transform, F_小僵尸死亡回调);
                }
            }
        }
    }

    private void F_小僵尸死亡回调()
    {
        _死亡僵尸数量++;
        if (_死亡僵尸数量 >= _最大生成数量)
        {
            _下次僵尸死亡后返回站立 = true;
        }
    }
}
