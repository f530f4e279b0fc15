/*
 * Clone skill: it pays mana and cooldown on entry and plays a 0.65 s cast. Clones are spawned only
 * when the state exits after the cast finishes, so an interrupted cast gives nothing and still
 * spends the cost.
 */
using UnityEngine;

public class PlayerState_身外身法 : Player_StateBase
{
    public PlayerState_身外身法()
    {
        _Data_Player_技能 = MyDataManager.F_Get_Player_技能(Eunm_Player_技能.身外身法);
    }
    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("定身术");
        _Data.F_设置技能CD(_Data._身外身法TimerID,_Data_Player_技能._冷却时间);
        _Data._Curr法力 -= this._Data_Player_技能._法力消耗;
        _Timer = 0.65f;
        _成功释放 = false;


    }
    bool _成功释放;
    public override void OnExit()
    {
        // Only true when the 0.65 s cast completed in OnUpdate.
        if (!_成功释放) return;
        
        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_分身();


        bool 朝向右边 = _Data._朝向右边;
        int count =4;
        int 每角度 = 180 / count;
        // With integer maths, count 4 gives a step of 45 and a start of -90 (+180 when facing
        // left). The even count then adds 45/2 = 22, so the angles facing right are -68, -23, 22
        // and 67, and facing left 112, 157, 202 and 247.
        float 起手角度 = (-每角度 * count /2)  + (朝向右边? 0:180);
        if((count & 1) != 1)
        {
            起手角度 += 每角度/2;
        }
        for (int i = 0; i < count; i++)
        {
            Vector2 Dir = BELTELIO.VectorExts.Rotate(new Vector2(3, 0), 起手角度 + 每角度 * i);
            Vector2 startPoint = _Mono组件.transform.position;
            Vector2 pos = startPoint + Dir;
            // A clone that would land past a collider on layer 11 within 3 units is placed at the
            // hit point instead.
            var hit = Physics2D.Raycast(startPoint, Dir, 3, 1 << 11);
            if (hit)
            {
                pos = hit.point;
            }
            GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, pos + new Vector2(0, 1.15f), Quaternion.identity);

            var monkey = GameObject.Instantiate(_Mono组件._PlayerAI_猴子猴孙, pos, Quaternion.identity);
            if (!朝向右边)
            {
                // Mirrors the clone to face left like the player.
                monkey.transform.localScale = new Vector3(-1, 1, 1);
            }
            monkey.F_绑定玩家(_Mono,_Data_Player_技能._持续时间);
        }
    }
    #region 状态函数

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            // Set before the state change so that the OnExit it triggers spawns the clones.
            _成功释放 = true;
            ChangeState(Player_StateName_Type.正常移动);
        }
    }



    #endregion
}
