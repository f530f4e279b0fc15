using BELTELIO;
using UnityEngine;

/// <summary>
/// 地图上的上香点（存档点）：玩家走近时显示上香提示，按交互键上香（存档并重生）。
/// </summary>
public class C_上香点 : MonoBehaviour
{
    public float _交互距离 = 2;
    ItemUI_存档点 _提示;
    bool _在范围内;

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
                _提示 = BELTELIO_MonoSingleton<UIManager>.Instance._Data._UI_InGame.F_Get_ItemUI_存档点();
                MyInputManager.Instance._Key_Down_交互 += F_交互;
            }
            else F_关闭提示();
        }
        if (_提示 != null) _提示.F_SetPos(pos);
    }

    void F_关闭提示()
    {
        MyInputManager.Instance._Key_Down_交互 -= F_交互;
        if (_提示 == null) return;
        _提示.F_隐藏();
        Destroy(_提示.gameObject);
        _提示 = null;
    }

    void F_交互()
    {
        F_关闭提示();
        var map = GetComponentInParent<C_地图>();
        BELTELIO_MonoSingleton<GameManager>.Instance.F_上香(map != null ? map._MapID : BELTELIO_MonoSingleton<MapManager>.Instance.F_得到当前地图()._MapID);
    }

    void OnDisable()
    {
        F_关闭提示();
        _在范围内 = false;
    }
}
