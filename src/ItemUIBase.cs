/*
 * Base for UI items pinned over world points: F_Init caches the RectTransform and main camera, so
 * it must run before F_SetPos, which converts a world point to screen pixels.
 */
using UnityEngine;

public abstract class ItemUIBase<T> : UIBase where T : ItemUIBase<T>
{
    //相机引用
    protected Camera _MainCamera;
    //自身的位置引用
    private RectTransform _RTsf;

    /// <summary>
    /// 初始化方法
    /// </summary>
    public T F_Init()
    {
        _RTsf = GetComponent<RectTransform>();
        _m可见性 = true;
        _MainCamera = Camera.main;

        return this as T;
    }

    /// <summary>
    /// 设置UI的位置
    /// </summary>
    public void F_SetPos(Vector2 Pos)
    {
        _RTsf.position = _MainCamera.WorldToScreenPoint(Pos);
    }

}
