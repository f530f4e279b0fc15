/*
 * Afterimage object that destroys its own GameObject two seconds after Start.
 */
using UnityEngine;
using BELTELIO;

/// <summary>
/// 完美闪避残影动画表现
/// </summary>
public class Player_完美闪避残影 : MonoBehaviour
{
    private void Start()
    {
        Invoke("F_延时销毁", 2f);
    }
    private void F_延时销毁()
    {
        Destroy(gameObject);
    }
}
