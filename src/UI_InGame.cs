/*
 * In-game root panel: holds item prefabs and child panels, hides them, and creates HP bars and
 * prompts parented under containers on _InGame_Main. Each F_Get method instantiates and then calls
 * F_Init, so the returned item already has its camera and RectTransform cached and can be placed
 * with F_SetPos.
 */
using UnityEngine;

public class UI_InGame : UIBase
{
    #region 预制体

    [Header("预制体")]
    [SerializeField] private ItemUI_EnemyHP _ItemUI_EnemyHP_Prefab;
    [SerializeField] private ItemUI_EnemyHP_带盾 _ItemUI_EnemyHP_带盾_Prefab;
    [SerializeField] private ItemUI_BossHP _ItemUI_BossHP_Prefab;
    [SerializeField] private ItemUI_存档点 _ItemUI_存档点;
    [SerializeField] private ItemUI_打坐点 _ItemUI_打坐点;

    #endregion

    #region 面板

    [Header("面板")]
    public UI_InGame_Main _InGame_Main;    // 主界面
    public UI_InGame_Pause _InGame_Pause;  // 暂停界面
    public UI_遮罩 _InGame_遮罩;           // 遮罩
    public UI_InGame_得胜 _UI_InGame_得胜;  // 得胜面板
    public UI_InGame_对话 _UI_InGame_对话;
    public UI_InGame_Tips _UI_InGame_Tips;
    public UI_InGame_章节提示 _UI_InGame_章节提示;

    #endregion

    /// <summary>
    /// Hides each child panel through its own visibility flag; the root canvas group is left as it
    /// is.
    /// </summary>
    public void F_隐藏所有子面板()
    {
        _InGame_遮罩._可见性 = false;
        _InGame_Main._可见性 = false;
        _InGame_Pause._可见性 = false;
        _UI_InGame_得胜._可见性 = false;
        _UI_InGame_对话._可见性 = false;
        _UI_InGame_Tips._可见性 = false;
        _UI_InGame_章节提示._可见性 = false;
    }

    /// <summary>
    /// Makes the whole in-game canvas invisible and click-through without changing any child
    /// panel's own visibility.
    /// </summary>
    public void F_隐藏()
    {
        _CG.alpha = 0;
        _CG.blocksRaycasts = false;
    }

    public void F_设置技能的显示()
    {
        _InGame_Main.F_设置技能的显示();
    }




    #region Item们的Get方法

    public ItemUI_EnemyHP F_Get_ItemUI_EnemyHP()
    {
        // Regular and shielded enemy bars share one container; the boss bar uses its own.
        return Instantiate(_ItemUI_EnemyHP_Prefab, _InGame_Main._RectBasePos_ItemUI_EnemyHP).F_Init();
    }

    public ItemUI_EnemyHP_带盾 F_Get_ItemUI_EnemyHP_带盾()
    {
        return (ItemUI_EnemyHP_带盾)Instantiate(_ItemUI_EnemyHP_带盾_Prefab, _InGame_Main._RectBasePos_ItemUI_EnemyHP).F_Init();
    }

    public ItemUI_BossHP F_Get_ItemUI_BossHP()
    {
        return Instantiate(_ItemUI_BossHP_Prefab, _InGame_Main._RectBasePos_ItemUI_EnemyHP_Boss).F_Init();
    }

    public ItemUI_存档点 F_Get_ItemUI_存档点()
    {
        return Instantiate(_ItemUI_存档点, _InGame_Main._RectBasePos_Tips).F_Init();
    }

    public ItemUI_打坐点 F_Get_ItemUI_打坐点()
    {
        return Instantiate(_ItemUI_打坐点, _InGame_Main._RectBasePos_Tips).F_Init();
    }

    #endregion
}
