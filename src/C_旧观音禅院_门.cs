/*
 * On each enable, starts the door closed with its blocker active and opens it only if every flag
 * in the saved _钟1 list is true; an empty list also opens it.
 */
using BELTELIO;
using System.Collections.Generic;
using UnityEngine;

public class C_旧观音禅院_门 : MonoBehaviour
{
    public GameObject _GO_门打开;
    public GameObject _GO_门碰撞;
    private void OnEnable()
    {
        _GO_门打开.SetActive(false);
        _GO_门碰撞.SetActive(true);
        foreach (bool 钟 in BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._钟1)
        {
            if (钟 == false)
            {
                return;
            }
        }
        _GO_门打开.SetActive(true);
        _GO_门碰撞.SetActive(false);
    }
}
