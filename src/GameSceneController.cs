/*
 * Drives parallax for the scene's layers and hands the scene's boundary positions to the camera.
 * While enabled, it listens to the camera's late-update callback. Each layer's x is the player's x
 * scaled by a negative factor, and y is pinned to 0.
 */
using BELTELIO;
using UnityEngine;
using VInspector;

public class GameSceneController : MonoBehaviour
{
    [Tab("地图生成")]
    public Transform _Tsf_背景层远1;
    public Transform _Tsf_背景层远;
    public Transform _Tsf_背景层近;
    public Transform _Tsf_场景层;
    public Transform _Tsf_前景层;
    [Tab("边界")]
    public Transform _Tsf_左边界;
    public Transform _Tsf_右边界;
    public Transform _Tsf_上边界;
    public Transform _Tsf_下边界;
    
    
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the camera from calling a disabled
    /// scene. The boundaries are pushed again each time the scene is enabled.
    /// </summary>
    void OnEnable()
    {
        BELTELIO_MonoSingleton<CameraController>.Instance._On_LateUpdate+=OnLateUpdate;
        BELTELIO_MonoSingleton<CameraController>.Instance.F_刷新左右边界(_Tsf_左边界.position,_Tsf_右边界.position,
            _Tsf_上边界.position,
            _Tsf_下边界.position);
    }
    void OnDisable()
    {
        BELTELIO_MonoSingleton<CameraController>.Instance._On_LateUpdate -= OnLateUpdate;
    }

    /// <summary>
    /// Example with playerX = 10: the foreground moves to -2, the near background to -1.2, the far
    /// background to -0.5, and 远1 stays at 0.
    /// </summary>
    void OnLateUpdate(float playerX)
    {
        F_前景层(playerX);
        F_背景层近(playerX);
        F_背景层远(playerX);
        F_背景层远1(playerX);
    }
    void F_前景层(float playerX)
    {
        float x=-playerX*0.2f;
        _Tsf_前景层.position=new Vector2(x,0);
    }

    void F_背景层近(float playerX)
    {float x=-playerX*0.12f;
        _Tsf_背景层近.position=new Vector2(x,0);
    }
    void F_背景层远(float playerX)
    {float x=-playerX*0.05f;
        _Tsf_背景层远.position=new Vector2(x,0);
    }
    void F_背景层远1(float playerX)
    {
        // A factor of 0 pins this layer at x = 0 whatever the player's position.
        float x=-playerX*0;
        _Tsf_背景层远1.position=new Vector2(x,0);
    }
    
}
