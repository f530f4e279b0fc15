/*
 * Caches the corners of this object's BoxCollider2D in Start from transform position plus or minus
 * half the box size, then returns uniformly random points inside that box.
 */
using UnityEngine;

public class C_活动范围 : MonoBehaviour
{
    private Vector2 _Pos1;
    private Vector2 _Pos2;
    private void Start()
    {
        BoxCollider2D 碰撞范围 = GetComponent<BoxCollider2D>();
        Vector2 pos = transform.position;
        Vector2 off = 碰撞范围.size / 2;
        _Pos1 = pos - off;
        _Pos2 = pos + off;
    }
    public Vector2 F_得到范围内随机点()
    {
        return new Vector2(Random.Range(_Pos1.x, _Pos2.x), Random.Range(_Pos1.y, _Pos2.y));
    }
}
