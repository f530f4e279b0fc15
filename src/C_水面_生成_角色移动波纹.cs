/*
 * Spawns ripple prefabs under objects tagged as feet or player while they are inside this trigger.
 * Entering registers a per-object tracker. Leaving only queues the tracker in a removal list, and
 * Update drains that list on its next tick before polling, so the tracked list is not changed
 * while it is being iterated. Update runs on a fixed interval, and on each tick every tracker
 * decides whether to spawn a ripple at its transform's position and scale.
 */
using BELTELIO;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class C_水面_生成_角色移动波纹 : MonoBehaviour
{
    public GameObject _GO_Prefab_波纹;
    public float _间隔 = 0.2f;
    public List<C_水面_生成_角色移动波纹_单个角色信息> _List_水面上的角色;
    public List<C_水面_生成_角色移动波纹_单个角色信息> _List_移除列表;
    private float timer;
    private void OnEnable()
    {
        _List_水面上的角色 = new List<C_水面_生成_角色移动波纹_单个角色信息>();
        _List_移除列表 = new List<C_水面_生成_角色移动波纹_单个角色信息>();
        timer = _间隔;
    }
    private void OnDisable()
    {
        _List_水面上的角色 = new List<C_水面_生成_角色移动波纹_单个角色信息>();
        _List_移除列表 = new List<C_水面_生成_角色移动波纹_单个角色信息>();
        timer = _间隔;
    }
    private void Update()
    {
        // Works only once every _间隔 seconds; with the 0.2 default, ripples are considered about
        // five times a second at most.
        if (timer >= 0)
        {
            timer -= Time.deltaTime;
            return;
        }
        timer = _间隔;
        //移除上一帧移除的角色
        if (_List_移除列表.Count > 0)
        {
            foreach (var 单个_移除 in _List_移除列表)
            {
                _List_水面上的角色.Remove(单个_移除);
            }
            _List_移除列表.Clear();
        }
        //判断是否移动
        if (_List_水面上的角色.Count > 0)
        {
            foreach (var 单个 in _List_水面上的角色)
            {
                if (单个.F_轮询() == true)
                {
                    GameObject GO = Instantiate(_GO_Prefab_波纹, 单个._Tsf.position, Quaternion.identity);
                    GO.transform.localScale = 单个._Tsf.localScale;
                }
            }
        }
    }
    //不要直接移除，移开后第二帧进行，直接移除会导致之前动画执行前的判定导致的报错
    private void F_移除(Transform tsf)
    {
        foreach (var 单个 in _List_水面上的角色)
        {
            if (单个._Tsf == tsf)
            {
                _List_移除列表.Add(单个);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "水面上的脚" || collision.tag == "Player")
        {
            // Entering twice with the same transform adds two separate trackers; F_移除 queues every
            // tracker that matches.
            _List_水面上的角色.Add(new C_水面_生成_角色移动波纹_单个角色信息(collision.transform));
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "水面上的脚" || collision.tag == "Player")
        {
            F_移除(collision.transform);
        }
    }
}
/// <summary>
/// Remembers one transform's last sampled position. F_轮询 returns true when the transform moved at
/// least 0.5 units since the previous poll, or on every fourth poll without movement, so a standing
/// character still ripples.
/// </summary>
[System.Serializable]
public class C_水面_生成_角色移动波纹_单个角色信息
{
    public Transform _Tsf;
    private Vector2 lastPos;
    private int 轮询次数;
    public C_水面_生成_角色移动波纹_单个角色信息(Transform tsf)
    {
        _Tsf = tsf;
        lastPos = _Tsf.position;
        轮询次数 = 0;
    }
    public bool F_轮询()
    {
        轮询次数++;
        // Idle case: polls 1 to 3 return false, poll 4 forces true and resets the count.
        if (轮询次数 > 3)
        {
            轮询次数 = 0;
            lastPos = _Tsf.position;
            return true;
        }
        //自动播
        float 距离 = Vector2.Distance(lastPos, _Tsf.position);
        lastPos = _Tsf.position;
        if (距离 < 0.5f)
        {
            return false;
        }
        轮询次数 = 0;
        return true;
    }
}
