/*
 * A destructible pillar that takes hits and shakes, then breaks once its health, read from the
 * enemy data table, reaches zero, raising _On_碎裂 for listeners. F_显示 plays the intact or the
 * broken clip according to _Is死亡, and F_重置 restores health.
 */
using DG.Tweening;
using UnityEngine;

public class Enemy_不济谷柱子 : MonoBehaviour, IBeAttack, IEnemy
{
    /// <summary>
    /// The faction is always 3, and assignments only log an error.
    /// </summary>
    public int _阵营 { get => 3; 
        set{
            Debug.LogError("？？？？？");
        }
    }
    public Vector2 _BeAttack_Pos { get; set; }
    public float _BeAttack_击退力度 { get; set; }

    [SerializeField]
    Animator _Ani;
    [SerializeField]
    Transform _柱子顶;
    [SerializeField]
    Transform _Tsf_Model;
    Vector3 _StartPos_Model;
    public bool _Is死亡;
    Tween _Tween_震动;
    float _Curr生命;
    float _Max生命 = 200;
    /// <summary>
    /// The empty default handler lets the event be raised without a null check.
    /// </summary>
    public event System.Action<Enemy_不济谷柱子> _On_碎裂 = (Enemy_不济谷柱子 a) => { };
    private void Awake()
    {
        _Max生命 = BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_Enemy.F_GetVal(Enum_EnemyName.不济谷柱子)._生命值;
        _Curr生命 = _Max生命;//用不到数据管理了
        _Is死亡 = false;
        _StartPos_Model = _Tsf_Model.position;
    }
    public Vector2 F_得到站立的位置()
    {
        return _柱子顶.position;
    }
    public void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        // The sound plays before the death check, so hits on a broken pillar still play it.
        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_打碎罐子();
        Debug.LogError($">>>>>>>>{_Is死亡}>>{_Curr生命}");
        if (_Is死亡)
        {
            return;
        }
        F_震动();
        _Curr生命 -= atk_生命;
        if (_Curr生命 <= 0)
        {
            // Listeners hear of the break before the animation starts and before _Is死亡 is set.
            _On_碎裂(this);
            _Ani.Play("柱子_1");
            _Is死亡 = true;
        }

    }

    private void F_震动()
    {
        if (_Tween_震动 != null)
        {
            _Tween_震动.Kill();
        }
        Debug.LogError("震动");
        // Snapping back to the start position before each new shake keeps repeated hits from
        // drifting the model; the shake lasts 0.5 seconds with strength 0.2.
        _Tsf_Model.position = _StartPos_Model;
        _Tween_震动 = _Tsf_Model.DOShakePosition(0.5f, 0.2f, 10, 90, false, true);
    }

    public void F_隐藏()
    {
    }
    public void F_显示()
    {
        if (_Is死亡)
        {
            _Ani.Play("柱子_2");
            return;
        }
        _Ani.Play("柱子_0");
    }

    public void F_重置()
    {
        _Is死亡 = false;
        // Only the flag and health are reset, and the displayed clip changes on the next F_显示.
        _Curr生命 = _Max生命;
    }
}
