/*
 * Shows one stage effect per bean count. After F_Init subscribes it to bean-change events, the
 * effect whose index equals the count is active and all others are hidden, so zero beans shows the
 * first effect.
 */
using BELTELIO;
using System.Collections.Generic;
using UnityEngine;

public class Player_蓄力特效 : MonoBehaviour
{
    public List<GameObject> _List_蓄力阶段特效;

    public void F_Init(Player_StateData pc)
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_Player_豆子_Change._EventID, F_豆子变化切换特效);
    }
    public void F_豆子变化切换特效(BELTELIO_EventArgs args)
    {
        EventArgs_Player_豆子_Change curr_args = (EventArgs_Player_豆子_Change)args;
        for (int i = 0; i < _List_蓄力阶段特效.Count; i++)
        {
            _List_蓄力阶段特效[i].SetActive(i == curr_args._当前Val);
        }
    }
}
