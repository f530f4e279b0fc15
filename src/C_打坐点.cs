using BELTELIO;
using UnityEngine;

/// <summary>
/// 地图上的打坐点：玩家走近时显示打坐提示，按交互键打坐（每个点第一次打坐升一级）。
/// </summary>
public class C_打坐点 : MonoBehaviour
{
    public int _打坐点ID;
    public float _交互距离 = 2;
    ItemUI_打坐点 _提示;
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
                _提示 = BELTELIO_MonoSingleton<UIManager>.Instance._Data._UI_InGame.F_Get_ItemUI_打坐点();
                _提示._Pos = pos;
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
        BELTELIO_MonoSingleton<GameManager>.Instance.F_打坐(_打坐点ID, transform.position);
    }

    void OnDisable()
    {
        F_关闭提示();
        _在范围内 = false;
    }
}
