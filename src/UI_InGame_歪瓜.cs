/*
 * Debug panel wired to GameManager: three toggles set static flags and colour their label green
 * when on and red when off. Buttons grant a drink, 66 experience or five unlocks, and a row of
 * teleport buttons asks UIManager to switch scene. The teleport buttons sit under a group that one
 * button scales open or shut.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_歪瓜 : MonoBehaviour
{
    public Toggle _Toggle_10倍攻击;
    public Toggle _Toggle_BOSS只远程;
    public Toggle _Toggle_免疫伤害;
    public Button _Button_喝假酒;
    public Button _Button_经验加66;
    public Button _Button_解锁技能;


    public Transform _Tsf_传送子按钮;
    public Button _Btn_转送;
    public Button _Btn_转送_钟1;
    public Button _Btn_转送_钟2;
    public Button _Btn_转送_钟3;
    public Button _Btn_转送_幽魂大门;
    public Button _Btn_转送_广智大门;
    public Button _Btn_转送_金池大门;
    public Button _Btn_转送_虎先锋大门;
    public Button _Btn_转送_沙家大门;
    public Button _Btn_转送_黑风山;
    public Button _Btn_转送_黄风岭;

    private CanvasGroup _CG;
    private bool _;
    private void Start()
    {
        // Labels are looked up once here and captured by the listeners below.
        var text_10倍攻击 = _Toggle_10倍攻击.GetComponentInChildren<Text>();
        var text_BOSS只远程 = _Toggle_BOSS只远程.GetComponentInChildren<Text>();
        var text_免疫攻击 = _Toggle_免疫伤害.GetComponentInChildren<Text>();


        _Toggle_10倍攻击.onValueChanged.AddListener(b =>
        {
            GameManager._10倍攻击 = b;
            text_10倍攻击.color = b ? Color.green : Color.red;
        });

        _Toggle_BOSS只远程.onValueChanged.AddListener(b =>
        {
            GameManager._测试Boss远程攻击 = b;
            text_BOSS只远程.color = b ? Color.green : Color.red;
        });

        _Toggle_免疫伤害.onValueChanged.AddListener(b =>
        {
            GameManager._免疫伤害 = b;
            text_免疫攻击.color = b ? Color.green : Color.red;
        });

        _Button_喝假酒.onClick.AddListener(() => BELTELIO_MonoSingleton<GameManager>.Instance.F_喝假酒());
        _Button_经验加66.onClick.AddListener(() => BELTELIO_MonoSingleton<GameManager>.Instance.F_获得经验(66));
        _Button_解锁技能.onClick.AddListener(() =>
        {
            BELTELIO_MonoSingleton<GameManager>.Instance.F_解锁_定身术();
            BELTELIO_MonoSingleton<GameManager>.Instance.F_解锁_聚形散气();
            BELTELIO_MonoSingleton<GameManager>.Instance.F_解锁_化形_广智();
            BELTELIO_MonoSingleton<GameManager>.Instance.F_解锁_身外身法();
            BELTELIO_MonoSingleton<GameManager>.Instance.F_解锁_精魄_幽魂();
        });

        // canLook lives in the closure, so the open state persists across clicks without a field;
        // each click flips it and scales the teleport group to 1 or 0 over 0.2 seconds.
        bool canLook = false;
        _Btn_转送.onClick.AddListener(() =>
        {
            canLook = !canLook;
            _Tsf_传送子按钮.transform.DOScale(canLook ? 1 : 0, 0.2f);
        });

        // Each teleport button passes its own fixed pair of integers to the same UIManager scene
        // switch.
        _Btn_转送_钟1.onClick.AddListener(() => BELTELIO_MonoSingleton<UIManager>.Instance.F_通过传送区域切换场景(103, 0));
        _Btn_转送_钟2.onClick.AddListener(() => BELTELIO_MonoSingleton<UIManager>.Instance.F_通过传送区域切换场景(113, 0));
        _Btn_转送_钟3.onClick.AddListener(() => BELTELIO_MonoSingleton<UIManager>.Instance.F_通过传送区域切换场景(108, 0));
        _Btn_转送_幽魂大门.onClick.AddListener(() => BELTELIO_MonoSingleton<UIManager>.Instance.F_通过传送区域切换场景(105, 1));
        _Btn_转送_广智大门.onClick.AddListener(() => BELTELIO_MonoSingleton<UIManager>.Instance.F_通过传送区域切换场景(104, 1));
        _Btn_转送_金池大门.onClick.AddListener(() => BELTELIO_MonoSingleton<UIManager>.Instance.F_通过传送区域切换场景(110, 1));
        _Btn_转送_虎先锋大门.onClick.AddListener(() => BELTELIO_MonoSingleton<UIManager>.Instance.F_通过传送区域切换场景(207, 1));
        _Btn_转送_沙家大门.onClick.AddListener(() => BELTELIO_MonoSingleton<UIManager>.Instance.F_通过传送区域切换场景(202, 2));
        _Btn_转送_黑风山.onClick.AddListener(() => BELTELIO_MonoSingleton<UIManager>.Instance.F_通过传送区域切换场景(101, 0));
        _Btn_转送_黄风岭.onClick.AddListener(() => BELTELIO_MonoSingleton<UIManager>.Instance.F_通过传送区域切换场景(201, 0));

        // Deactivating at the end of Start leaves the listeners registered for when the panel is
        // enabled again.
        gameObject.SetActive(false);
    }

}
