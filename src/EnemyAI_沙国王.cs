using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

/// <summary>
/// 爬柱子的Boss：在地面时总会爬上另一根没碎的柱子，在柱子上扔石头；脚下的柱子被打碎就摔下来眩晕。
/// 追击状态就是爬柱子。沙二郎死亡时从柱子上下来近身拼命。
/// </summary>
public class EnemyAI_沙国王 : EnemyAI_Boss
{
    /// <summary> 能爬的柱子；为空时取同一地图(父物体)下的柱子 </summary>
    public List<Enemy_不济谷柱子> _List_不济谷柱子 = new List<Enemy_不济谷柱子>();
    public Enemy_不济谷柱子 _当前柱子;
    public bool _在地面 = true;
    private bool _已监听沙二郎死亡;

    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_沙国王_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_沙国王_上柱子().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_沙国王_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_沙国王_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_沙国王_死亡().Init(_Data));
        _在地面 = true;
        _当前柱子 = null;
        if (_List_不济谷柱子.Count == 0)
        {
            _List_不济谷柱子.AddRange(transform.parent != null
                ? transform.parent.GetComponentsInChildren<Enemy_不济谷柱子>(true)
                : FindObjectsOfType<Enemy_不济谷柱子>());
        }
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_沙二郎死亡._EventID, F_沙二郎死亡);
        _已监听沙二郎死亡 = true;
    }

    /// <summary>
    /// Hooked only to the pillar being climbed or stood on: its break drops the boss to the
    /// pillar's foot, where the hit state (not on the ground yet) stuns it.
    /// </summary>
    public void F_柱子碎裂(Enemy_不济谷柱子 柱子)
    {
        柱子._On_碎裂 -= F_柱子碎裂;
        if (柱子 != _当前柱子) return;
        _当前柱子 = null;
        if (_在地面) return;
        transform.position = 柱子.transform.position;
        _Data._Mono组件._Co2D_自身碰撞器.enabled = true;
        ChangeState(EnemyStateName_Type.受击);
    }

    private void F_沙二郎死亡(BELTELIO_EventArgs args)
    {
        if (_Data._Is死亡 || _在地面) return;
        // Comes down by itself, without the stun of a broken pillar.
        if (_当前柱子 != null)
        {
            _当前柱子._On_碎裂 -= F_柱子碎裂;
            transform.position = _当前柱子.transform.position;
            _当前柱子 = null;
        }
        _在地面 = true;
        _Data._Mono组件._Co2D_自身碰撞器.enabled = true;
        ChangeState(EnemyStateName_Type.攻击);
    }

    public void F_注销_沙二郎死亡()
    {
        if (!_已监听沙二郎死亡) return;
        _已监听沙二郎死亡 = false;
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_沙二郎死亡._EventID, F_沙二郎死亡);
    }

    protected override void OnDestroy()
    {
        F_注销_沙二郎死亡();
        if (_当前柱子 != null) _当前柱子._On_碎裂 -= F_柱子碎裂;
        base.OnDestroy();
    }
}
