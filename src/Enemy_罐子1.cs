/*
 * A breakable jar: the first hit disables its collider and runs a break sequence that may reveal a
 * child pickup and grant experience, then deactivates the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

public class Enemy_罐子1 : MonoBehaviour,IBeAttack,IEnemy
{
    public int _阵营 { get => 2; 
        set{
            Debug.LogError("？？？？？");
        }
    }
    public Vector2 _BeAttack_Pos { get; set; }
    public float _BeAttack_击退力度 { get; set; }
    GameObject _GO_灵蕴;
    Animator _Ani;
    Collider2D _Co2D;
    public bool _Is死亡;
    private void Awake()
    {
        _Ani = GetComponent<Animator>();
        _GO_灵蕴 = transform.Find("C_灵蕴").gameObject;
        _Co2D = GetComponent<Collider2D>();
    }

    public void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        if (_Is死亡)
        {
            return;
        }
        // Turning off the collider here, and setting _Is死亡 when the coroutine starts, keep later
        // hits from restarting the sequence.
        _Co2D.enabled = false;
        StartCoroutine(Cor_破碎());
    }

    IEnumerator Cor_破碎()
    {
        _Ani.Play("破碎");
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_打碎罐子();
        _Is死亡 = true;
        yield return new WaitForSeconds(0.1f);
        // With a 40% chance, the child C_灵蕴 appears, a sound plays and 5 experience is granted;
        // the object hides 3 seconds later.
        if (UnityEngine.Random.value < 0.4f)
        {
            _GO_灵蕴.SetActive(true);
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_收集灵韵();
            BELTELIO_MonoSingleton<GameManager>.Instance.F_获得经验(5);
        }
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);

    }

    public void F_隐藏()
    {
    }
    public void F_显示()
    {
        // A broken jar stays inactive, and F_重置 must clear _Is死亡 before it can reappear.
        if (_Is死亡)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
    }

    public void F_重置()
    {
        _Is死亡 = false;
        _Co2D.enabled = true;
        _GO_灵蕴.SetActive(false);
    }
}
