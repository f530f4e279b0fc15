/*
 * Shows a prompt by distance. Each Update, while play is allowed, compares the player's distance
 * with _交互距离. Only when the in-range result changes does it show the prompt and subscribe to the
 * interact key, or unsubscribe and hide and destroy the prompt. Pressing interact closes the
 * prompt before running the subclass's F_交互. Disabling also closes it and clears the flag, so
 * coming back in range shows it again.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// 地图上的交互点（上香点、打坐点）：玩家走近时显示提示，按交互键交互，走远或隐藏时收起提示。
/// </summary>
public abstract class C_交互点<T> : MonoBehaviour where T : ItemUIBase<T>
{
    public float _交互距离 = 2;
    T _提示;
    bool _在范围内;

    protected abstract T F_显示提示(Vector2 pos);
    protected abstract void F_隐藏提示(T 提示);
    protected abstract void F_交互();

    void Update()
    {
        if (!GameManager._CanPlay) return;
        Vector2 pos = transform.position;
        bool 在范围内 = Vector2.Distance(BELTELIO_MonoSingleton<GameManager>.Instance.F_EnemyGetPlayerPos().position, pos) <= _交互距离;
        if (在范围内 != _在范围内)
        {
            _在范围内 = 在范围内;
            if (在范围内)
            {
                _提示 = F_显示提示(pos);
                MyInputManager.Instance._Key_Down_交互 += F_按下交互;
            }
            else F_关闭提示();
        }
        // The prompt is moved to this point's position every frame while it is shown.
        if (_提示 != null) _提示.F_SetPos(pos);
    }

    void F_关闭提示()
    {
        MyInputManager.Instance._Key_Down_交互 -= F_按下交互;
        if (_提示 == null) return;
        F_隐藏提示(_提示);
        Destroy(_提示.gameObject);
        _提示 = null;
    }

    void F_按下交互()
    {
        if (!GameManager._CanPlay) return;
        F_关闭提示();
        F_交互();
    }

    void OnDisable()
    {
        F_关闭提示();
        _在范围内 = false;
    }
}
