/*
 * Drives the main in-game HUD: Awake looks up each skill icon's children, Start wires on-screen
 * buttons to MyInputManager, then event-manager subscriptions push player stat changes into the
 * bars, texts and mana-shortage overlays. Cooldown methods restart a linear fill tween per skill,
 * F_化形_广智 swaps between the player and 广智 groups, and F_暂停游戏 and F_继续游戏 toggle the level and
 * experience readouts. Awake has to run before the bindings, because the handlers use the objects
 * it finds.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_Main : UIBase
{
    #region 位置

    [Header("位置")]
    public RectTransform _RectBasePos_ItemUI_EnemyHP_Boss; //拱Boss使用，因为想要Boss的血条一直在屏幕上，所以单独用了一个容器来弄
    public RectTransform _RectBasePos_ItemUI_EnemyHP; //拱敌人头上的血条使用，因为会有挨打之后才出现的操作，所以和Boss头上的区分开来
    public RectTransform _RectBasePos_Tips; // 按键提示

    #endregion

    #region 进度条--表现相关

    [Header("进度条--表现相关")]
    public ItemUI_能量条 _能量条_生命;
    public ItemUI_能量条 _能量条_法力;
    public ItemUI_能量条 _能量条_气力;
    public C_UI_蓄力 _C_蓄力;
    public ItemUI_能量条 _能量条_酒;

    public CanvasGroup _CG_Player;
    public CanvasGroup _CG_广智;
    public ItemUI_能量条 _能量条_广智_生命;
    public ItemUI_能量条 _能量条_广智_神力;
    public ItemUI_能量条 _能量条_广智_蓄力;

    #endregion

    #region 经验--表现相关

    [Header("经验--表现相关")]
    public ItemUI_能量条 _能量条_经验;
    public CanvasGroup _CG_等级;
    public Text _Text_等级;
    public Text _Text_经验;
    public CanvasGroup _CG_经验;

    #endregion

    #region 按钮

    [Header("按钮")]
    public FloatingJoystick _FloatingJoystick;
    public Button _Btn_暂停游戏;
    public MyButton _Btn_棍花;        // 棍花法
    public MyButton _Btn_重攻击;      // 重攻击
    public MyButton _MyBtn_喝酒;      // 喝酒
    public MyButton _MyBtn_跳跃;      // 跳跃
    public MyButton _MyBtn_轻攻击;    // 轻攻击
    public MyButton _MyBtn_闪避;      // 闪避
    public MyButton _MyBtn_精魄;      // 精魄

    #endregion

    #region 技能

    [Header("技能--定身术")]
    public GameObject _GO_定身术;
    private GameObject _GO_定身术_法力不足;
    private Image _Img_定身术_CD;

    [Header("技能--聚形散气")]
    public GameObject _GO_聚形散气;
    private GameObject _GO_聚形散气_法力不足;
    private Image _Img_聚形散气_CD;

    [Header("技能--化形")]
    public GameObject _GO_化形;
    private GameObject _GO_化形_法力不足;
    private Image _Img_化形_CD;

    [Header("技能--身外身法")]
    public GameObject _GO_身外身法;
    private GameObject _GO_身外身法_法力不足;
    private Image _Img_身外身法_CD;

    [Header("技能--精魄")]
    public GameObject _GO_精魄;
    public Image _Img_精魄;

    #endregion

    /// <summary>
    /// Kept so a new cooldown can kill the tween still running for the same skill.
    /// </summary>
    public Tween _tw_定身术CD_CD;
    public Tween _tw_聚形散气CD_CD;
    public Tween _tw_化形CD_CD;
    public Tween _tw_身外身法CD_CD;

    public Tween _tw_精魄CD_白;

    /// <summary>
    /// Experience text colour saved by F_暂停游戏 and reused with full alpha by F_继续游戏.
    /// </summary>
    private Color co_Text_经验;

    void Awake()
    {
        // Each skill object needs children named 底 (shown while mana is short) and CD (the
        // cooldown overlay image); a missing child makes Find return null and this line throw.
        _GO_定身术_法力不足 = _GO_定身术.transform.Find("底").gameObject;
        _Img_定身术_CD = _GO_定身术.transform.Find("CD").GetComponent<Image>();

        _GO_聚形散气_法力不足 = _GO_聚形散气.transform.Find("底").gameObject;
        _Img_聚形散气_CD = _GO_聚形散气.transform.Find("CD").GetComponent<Image>();

        _GO_化形_法力不足 = _GO_化形.transform.Find("底").gameObject;
        _Img_化形_CD = _GO_化形.transform.Find("CD").GetComponent<Image>();

        _GO_身外身法_法力不足 = _GO_身外身法.transform.Find("底").gameObject;
        _Img_身外身法_CD = _GO_身外身法.transform.Find("CD").GetComponent<Image>();
    }

    void Start()
    {
        // Both readouts start hidden and only appear through the fade sequences or the pause view.
        _CG_经验 = _能量条_经验.GetComponent<CanvasGroup>();

        _CG_经验.alpha = 0;
        _CG_等级.alpha = 0;

        // The joystick is optional; without it the input manager's joystick reference is left as
        // it was.
        if (_FloatingJoystick != null)
        {
            MyInputManager.Instance._FloatingJoystick = _FloatingJoystick;
        }

        _Btn_暂停游戏.onClick.AddListener(UIManager.Instance.F_InGame_暂停游戏);

        _MyBtn_喝酒._Down += MyInputManager.Instance.F_Key_Down_饮酒;
        _MyBtn_跳跃._Down += MyInputManager.Instance.F_Key_Down_跳跃;

        _MyBtn_轻攻击._Down += MyInputManager.Instance.F_Key_Down_轻攻击;
        _MyBtn_闪避._Down += MyInputManager.Instance.F_Key_Down_翻滚;
        _MyBtn_精魄._Down += MyInputManager.Instance.F_Key_Down_精魄;

        // These two buttons forward both press and release, while the others forward only the
        // press.
        _Btn_棍花._Down += MyInputManager.Instance.F_Key_Down_棍花;
        _Btn_棍花._Up += MyInputManager.Instance.F_Key_Up_棍花;

        _Btn_重攻击._Down += MyInputManager.Instance.F_Key_Down_重攻击;
        _Btn_重攻击._Up += MyInputManager.Instance.F_Key_Up_重攻击;
        // Bindings are made in Start, after Awake has found the overlay objects the handlers
        // touch.
        F_绑定事件();
    }

    public void F_绑定事件()
    {
        #region 人物生命值

        {
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_生命_Change._EventID, (BELTELIO_EventArgs args) =>
            {
                // Each handler casts to the args type that matches the event ID it subscribed to.
                EventArgs_Player_生命_Change 解析args = (EventArgs_Player_生命_Change)args;

                _能量条_生命.F_SetVal(解析args._当前Val, 解析args._最大Val);
            });
        }

        #endregion

        #region 人物法力值

        // Costs are read once here and captured by the handler, so a cost changed later is not
        // seen by this subscription.
        var 法力消耗_定身术 = MyDataManager.Instance._Data_Player.F_Get_Player_技能(Eunm_Player_技能.定身术)._法力消耗;
        var 法力消耗_聚形散气 = MyDataManager.Instance._Data_Player.F_Get_Player_技能(Eunm_Player_技能.聚形散气)._法力消耗;
        var 法力消耗_身外身法 = MyDataManager.Instance._Data_Player.F_Get_Player_技能(Eunm_Player_技能.身外身法)._法力消耗;
        {
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_法力_Change._EventID, (BELTELIO_EventArgs args) =>
            {
                EventArgs_Player_法力_Change 解析args = (EventArgs_Player_法力_Change)args;

                _能量条_法力.F_SetVal(解析args._当前Val, 解析args._最大Val);

                // An overlay shows only while current mana is below the cost: with cost 30, 29
                // shows it and 30 hides it.
                _GO_定身术_法力不足.SetActive(解析args._当前Val < 法力消耗_定身术);
                _GO_聚形散气_法力不足.SetActive(解析args._当前Val < 法力消耗_聚形散气);
                _GO_身外身法_法力不足.SetActive(解析args._当前Val < 法力消耗_身外身法);
            });
        }

        #endregion

        #region 人物气力值

        {
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_气力_Change._EventID, (BELTELIO_EventArgs args) =>
            {
                EventArgs_Player_气力_Change 解析args = (EventArgs_Player_气力_Change)args;

                _能量条_气力.F_SetVal(解析args._当前Val, 解析args._最大Val);
            });
        }

        #endregion

        #region 人物蓄力

        {
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_蓄力_Change._EventID, (BELTELIO_EventArgs args) =>
            {
                EventArgs_Player_蓄力_Change 解析args = (EventArgs_Player_蓄力_Change)args;

                _C_蓄力.F_SetVal(解析args._当前Val, 解析args._最大Val);
            });
        }

        #endregion

        #region 豆子

        {
            // The 豆子 count goes to the same 蓄力 widget as the charge value, through its own setter.
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_豆子_Change._EventID, (BELTELIO_EventArgs args) =>
            {
                EventArgs_Player_豆子_Change 解析args = (EventArgs_Player_豆子_Change)args;

                _C_蓄力.F_Set豆子(解析args._当前Val);
            });
        }

        #endregion

        #region 酒

        {
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_酒_Change._EventID, (BELTELIO_EventArgs args) =>
            {
                EventArgs_Player_酒_Change 解析args = (EventArgs_Player_酒_Change)args;

                _能量条_酒.F_SetVal(解析args._当前Val, 解析args._最大Val);
            });
        }

        #endregion

        #region 等级

        {
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_等级_Change._EventID, (BELTELIO_EventArgs args) =>
            {
                EventArgs_Player_等级_Change 解析args = (EventArgs_Player_等级_Change)args;
                _Text_等级.text = 解析args._当前Val.ToString();

                // Each lock stays shown while the level is below its threshold; reaching the
                // threshold exactly hides it.
                _C_蓄力._豆子锁1.SetActive(解析args._当前Val < MyDataManager.Instance._Data_Player._第二豆等级);
                _C_蓄力._豆子锁2.SetActive(解析args._当前Val < MyDataManager.Instance._Data_Player._第三豆等级);

                // Killing by target cancels a sequence left from an earlier change, so
                // back-to-back changes restart the 0.3 s fade-in, 3 s hold and 0.3 s fade-out (3.6
                // s in all) instead of overlapping.
                _CG_等级.DOKill();
                var t = DOTween.Sequence().SetTarget(_CG_等级);
                t.Append(_CG_等级.DOFade(1, 0.3f));
                t.AppendInterval(3);
                t.Append(_CG_等级.DOFade(0, 0.3f));
            });
        }

        #endregion

        #region 经验

        {
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_经验_Change._EventID, (BELTELIO_EventArgs args) =>
            {
                EventArgs_Player_经验_Change 解析args = (EventArgs_Player_经验_Change)args;

                // A _变动Val of -1 marks a silent refresh: the bar updates, the text clears and no
                // popup fade runs.
                if (解析args._变动Val == -1)
                {
                    _Text_经验.text = "";
                    _能量条_经验.F_SetVal(解析args._当前Val, 解析args._最大Val);
                }
                else
                {
                    // Any other value, e.g. 25, shows +25 and replays the same fade sequence as
                    // the level readout.
                    _Text_经验.text = "+" + 解析args._变动Val.ToString();
                    _能量条_经验.F_SetVal(解析args._当前Val, 解析args._最大Val);

                    _CG_经验.DOKill();
                    var t = DOTween.Sequence().SetTarget(_CG_经验);
                    t.Append(_CG_经验.DOFade(1, 0.3f));
                    t.AppendInterval(3);
                    t.Append(_CG_经验.DOFade(0, 0.3f));
                }
            });
        }

        #endregion

        #region 化形生命值

        {
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_化形_生命_Change._EventID, (BELTELIO_EventArgs args) =>
            {
                EventArgs_Player_化形_生命_Change 解析args = (EventArgs_Player_化形_生命_Change)args;

                _能量条_广智_生命.F_SetVal(解析args._当前Val, 解析args._最大Val);
            });
        }

        #endregion

        #region 化形神力

        {
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_化形_神力_Change._EventID, (BELTELIO_EventArgs args) =>
            {
                EventArgs_Player_化形_神力_Change 解析args = (EventArgs_Player_化形_神力_Change)args;

                _能量条_广智_神力.F_SetVal(解析args._当前Val, 解析args._最大Val);
            });
        }

        #endregion

        #region 化形蓄力

        {
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_化形_蓄力_Change._EventID, (BELTELIO_EventArgs args) =>
            {
                EventArgs_Player_化形_蓄力_Change 解析args = (EventArgs_Player_化形_蓄力_Change)args;

                _能量条_广智_蓄力.F_SetVal(解析args._当前Val, 解析args._最大Val);
            });
        }

        #endregion
    }

    /// <summary>
    /// 设置化形状态
    /// </summary>
    public void F_化形_广智(bool 是开启)
    {
        // Exactly one of the two groups is visible and takes clicks at a time.
        _CG_Player.alpha = 是开启 ? 0 : 1;
        _CG_Player.blocksRaycasts = !是开启;

        _CG_广智.alpha = 是开启 ? 1 : 0;
        _CG_广智.blocksRaycasts = 是开启;

        if (是开启)
        {
            // In 化形 mode only the 化形 button stays; 精魄 is not touched here.
            _GO_定身术.gameObject.SetActive(false);
            _GO_聚形散气.gameObject.SetActive(false);
            _GO_化形.gameObject.SetActive(true);
            _GO_身外身法.gameObject.SetActive(false);
        }
        else
        {
            // Leaving 化形 restores each button from the saved unlock flags.
            F_设置技能的显示();
        }
    }

    /// <summary>
    /// 解析数据显示当前技能的显示
    /// </summary>
    public void F_设置技能的显示()
    {
        // Visibility follows the unlock flags in _Data_SL alone, so a locked skill stays hidden in
        // the normal HUD.
        PlayerItemDataInfo 数据 = MyDataManager.Instance._Data_SL;

        Debug.Log($"_GO_定身术>>>> {数据._解锁_定身术}");
        _GO_定身术.gameObject.SetActive(数据._解锁_定身术);

        Debug.Log($"_GO_聚形散气>>>> {数据._解锁_聚形散气}");
        _GO_聚形散气.gameObject.SetActive(数据._解锁_聚形散气);

        Debug.Log($"_GO_化形>>>> {数据._解锁_化形_广智}");
        _GO_化形.gameObject.SetActive(数据._解锁_化形_广智);

        Debug.Log($"_GO_身外身法>>>> {数据._解锁_身外身法}");
        _GO_身外身法.gameObject.SetActive(数据._解锁_身外身法);

        Debug.Log($"_GO_精魄>>>> {数据._解锁_精魄_幽魂}");
        _GO_精魄.gameObject.SetActive(数据._解锁_精魄_幽魂);
    }

    public void F_UI_定身术CD(float time)
    {
        // The unlock check runs on every cooldown call, so a locked skill's button is hidden and
        // no tween starts.
        var 解锁 = MyDataManager.Instance._Data_SL._解锁_定身术;

        _GO_定身术.gameObject.SetActive(解锁);

        if (!解锁)

            return;

        // The running tween is killed and the fill reset to 1 so a restart begins from full; with
        // time 5 the overlay is at 0.5 after 2.5 s and empty at 5 s.
        _tw_定身术CD_CD?.Kill();
        _Img_定身术_CD.fillAmount = 1;
        _tw_定身术CD_CD = _Img_定身术_CD.DOFillAmount(0, time).SetEase(Ease.Linear);
    }

    public void F_UI_聚形散气CD(float time)
    {
        var 解锁 = MyDataManager.Instance._Data_SL._解锁_聚形散气;

        _GO_聚形散气.gameObject.SetActive(解锁);

        if (!解锁)

            return;

        _tw_聚形散气CD_CD?.Kill();
        _Img_聚形散气_CD.fillAmount = 1;
        _tw_聚形散气CD_CD = _Img_聚形散气_CD.DOFillAmount(0, time).SetEase(Ease.Linear);
    }

    public void F_UI_化形CD(float time)
    {
        var 解锁 = MyDataManager.Instance._Data_SL._解锁_化形_广智;

        _GO_化形.gameObject.SetActive(解锁);

        if (!解锁)

            return;

        _tw_化形CD_CD?.Kill();
        _Img_化形_CD.fillAmount = 1;
        _tw_化形CD_CD = _Img_化形_CD.DOFillAmount(0, time).SetEase(Ease.Linear);

    }

    public void F_UI_身外身法CD(float time)
    {
        var 解锁 = MyDataManager.Instance._Data_SL._解锁_身外身法;

        _GO_身外身法.gameObject.SetActive(解锁);

        if (!解锁)

            return;

        _tw_身外身法CD_CD?.Kill();
        _Img_身外身法_CD.fillAmount = 1;
        _tw_身外身法CD_CD = _Img_身外身法_CD.DOFillAmount(0, time).SetEase(Ease.Linear);
    }

    public void F_UI_精魄CD(float time)
    {
        var 解锁 = MyDataManager.Instance._Data_SL._解锁_精魄_幽魂;

        _GO_精魄.gameObject.SetActive(解锁);

        if (!解锁)

            return;

        // Unlike the other skills, this overlay fills up from 0 to 1 over the cooldown.
        _tw_精魄CD_白?.Kill();
        _Img_精魄.fillAmount = 0;
        _tw_精魄CD_白 = _Img_精魄.DOFillAmount(1, time).SetEase(Ease.Linear);
    }
    public void F_暂停游戏()
    {
        // The pause view shows the level and experience groups fully but makes the +N text
        // transparent by copying its colour with alpha 0.
        _CG_等级.alpha = 1;
        _CG_经验.alpha = 1;
        co_Text_经验 = _Text_经验.color;
        co_Text_经验.a = 0;
        _Text_经验.color = co_Text_经验;
    }

    public void F_继续游戏()
    {
        _CG_等级.alpha = 0;
        _CG_经验.alpha = 0;
        // Relies on F_暂停游戏 having stored the colour first; before any pause co_Text_经验 holds the
        // default colour, so this would set the text to opaque black.
        co_Text_经验.a = 1;
        _Text_经验.color = co_Text_经验;
    }
}
