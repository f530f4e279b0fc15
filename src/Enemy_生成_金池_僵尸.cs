using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns zombies at child transforms chosen at random and plays smoke at each spawn.
/// </summary>
public class Enemy_生成_金池_僵尸 : MonoBehaviour
{
    private List<Transform> _List_生成点位;
    public Enemy_金池_僵尸 _金池僵尸Prefab;
    public GameObject _GO_烟雾特效Prefab;

    private void Start()
    {
        _List_生成点位 = new List<Transform>();
        // The spawn points are read once and leave the spawner before it is unparented and moved,
        // so they keep their world positions.
        foreach (Transform child in transform)
        {
            _List_生成点位.Add(child);
        }
        foreach (var 点位 in _List_生成点位) 点位.parent = null;
        transform.parent = null;
        transform.position = Vector3.zero;
    }

    public void F_生成一只僵尸(Transform tsf, System.Action 死亡回调 = null)
    {
        int temp_随机生成点位ID = Random.Range(0, _List_生成点位.Count);
        // The smoke is drawn 1 unit up and 3 units toward the camera, so it covers the zombie.
        Instantiate(_GO_烟雾特效Prefab, _List_生成点位[temp_随机生成点位ID].position + new Vector3(0, 1, -3), Quaternion.identity);
        var _僵尸 = Instantiate(_金池僵尸Prefab, _List_生成点位[temp_随机生成点位ID].position,
            Quaternion.identity);
        _僵尸.F_SetTaget(tsf, 死亡回调);
    }
}
