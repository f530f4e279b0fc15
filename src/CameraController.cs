/*
 * Follows the player in LateUpdate. It looks up a PlayerController when it holds none or the held
 * one is inactive, clamps to the bounds from F_刷新左右边界, adds a shake offset and subtracts a zoom
 * from the base size read in Awake. It then raises _On_LateUpdate with the player's unclamped x.
 * Shake and zoom are timers counted down inside that LateUpdate, so they advance only while it
 * runs with a player found.
 */
using System;
using BELTELIO;
using UnityEngine;

/// <summary>
/// 主相机：在地图边界内跟随玩家，每帧LateUpdate后通知视差层；屏幕震动与缩放闪一下。
/// </summary>
public class CameraController : BELTELIO_MonoSingleton<CameraController>
{
    /// <summary> 参数为玩家的x坐标 </summary>
    public event Action<float> _On_LateUpdate;

    Camera _mCamera;
    public Camera _Camera
    {
        get
        {
            if (_mCamera == null)
            {
                _mCamera = GetComponent<Camera>();
                if (_mCamera == null) _mCamera = gameObject.AddComponent<Camera>();
            }
            return _mCamera;
        }
    }

    Transform _Tsf_Player;
    float _左, _右, _上, _下;
    bool _有边界;

    float _默认尺寸;
    float _震动时间, _震动总时间, _震动强度, _震动间隔, _震动计时;
    Vector2 _震动偏移;
    float _缩放时间, _缩放总时间, _缩放量;

    protected override void Awake()
    {
        base.Awake();
        // The base size is read once; the zoom is measured from it and the bounds use it as the
        // half-height.
        _默认尺寸 = _Camera.orthographicSize;
    }

    public void F_刷新左右边界(Vector2 左边界, Vector2 右边界, Vector2 上边界, Vector2 下边界)
    {
        _左 = 左边界.x;
        _右 = 右边界.x;
        _上 = 上边界.y;
        _下 = 下边界.y;
        _有边界 = true;
    }

    void LateUpdate()
    {
        if (_Tsf_Player == null || !_Tsf_Player.gameObject.activeInHierarchy)
        {
            var pc = FindObjectOfType<PlayerController>();
            if (pc == null) return;
            _Tsf_Player = pc.transform;
        }
        Vector2 playerPos = _Tsf_Player.position;
        Vector2 pos = playerPos;
        if (_有边界)
        {
            // 相机视野（半高=正交尺寸，半宽=半高*宽高比）不出边界；边界比视野窄时居中
            float 半高 = _默认尺寸, 半宽 = 半高 * _Camera.pixelWidth / _Camera.pixelHeight;
            // Example: left 0, right 30, half-height 5 at 16:9 gives a half-width of about 8.9, so
            // player x 2 becomes 8.9. A map 10 wide is narrower than 17.8, so the camera sits at
            // 5.
            pos.x = _右 - _左 > 半宽 * 2 ? Mathf.Clamp(pos.x, _左 + 半宽, _右 - 半宽) : (_左 + _右) / 2;
            pos.y = _上 - _下 > 半高 * 2 ? Mathf.Clamp(pos.y, _下 + 半高, _上 - 半高) : (_上 + _下) / 2;
        }
        transform.position = new Vector3(pos.x, pos.y, transform.position.z) + (Vector3)F_震动();
        _Camera.orthographicSize = _默认尺寸 - F_缩放();
        _On_LateUpdate?.Invoke(playerPos.x);
    }

    #region 屏幕震动
    /// <summary> time秒内震动，强度逐渐衰减，共变换vibrato次位置 </summary>
    public void F_屏幕震动(float time, float strength, int vibrato)
    {
        _震动时间 = _震动总时间 = Mathf.Max(time, 0.0001f);
        _震动强度 = strength;
        // A vibrato below 1 counts as 1. For example, 0.5 s with 5 changes picks a new offset
        // every 0.1 s, scaled by the fraction of time left.
        _震动间隔 = _震动总时间 / Mathf.Max(vibrato, 1);
        _震动计时 = 0;
    }

    Vector2 F_震动()
    {
        if (_震动时间 <= 0) return Vector2.zero;
        _震动时间 -= Time.deltaTime;
        _震动计时 -= Time.deltaTime;
        if (_震动计时 <= 0)
        {
            _震动计时 = _震动间隔;
            _震动偏移 = UnityEngine.Random.insideUnitCircle * _震动强度 * Mathf.Clamp01(_震动时间 / _震动总时间);
        }
        return _震动时间 > 0 ? _震动偏移 : Vector2.zero;
    }
    #endregion

    #region 屏幕缩放
    /// <summary> time秒内镜头拉近x再回到原样 </summary>
    public void F_屏幕缩放_闪一下(float time, float x)
    {
        _缩放时间 = _缩放总时间 = Mathf.Max(time, 0.0001f);
        _缩放量 = x;
    }

    float F_缩放()
    {
        if (_缩放时间 <= 0) return 0;
        _缩放时间 -= Time.deltaTime;
        // A sine over the elapsed fraction: 0 at the start, the full x at halfway, back to 0 at
        // the end. For example, 1 s with x = 2 shrinks the size by 2 at 0.5 s.
        return _缩放时间 > 0 ? _缩放量 * Mathf.Sin(Mathf.PI * (1 - _缩放时间 / _缩放总时间)) : 0;
    }
    #endregion
}
