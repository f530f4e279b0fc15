/*
 * Attackable bell: each hit reports the bell to GameManager, shakes the model and plays the bell
 * sound. The model's start position is captured in Start and restored before each shake, so
 * overlapping hits do not make it drift.
 */
using UnityEngine;
using DG.Tweening;
using BELTELIO;
public class C_铜钟 : MonoBehaviour,IBeAttack
{
    public int _铜钟ID;
    public Transform _Tsf_Model;
    private Vector3 _StartPos_Model;
    private Tween _Tween_震动;
    public int _阵营 { get => 2; set => Debug.LogError("??????"); }
    public Vector2 _BeAttack_Pos { get => Vector2.zero; set => Debug.LogError("??????"); }
    public float _BeAttack_击退力度 { get => 1; set => Debug.LogError("??????"); }

    private void Start()
    {
        _StartPos_Model = _Tsf_Model.position;
    }
    public void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        // _铜钟ID is treated as one-based, so ID 1 is sent as index 0.
        BELTELIO_MonoSingleton<GameManager>.Instance.F_敲钟(_铜钟ID-1);
        F_震动();
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_敲钟();
    }
    private void F_震动()
    {
        if (_Tween_震动 != null)
        {
            _Tween_震动.Kill();
        }
        Debug.LogError("震动");
        _Tsf_Model.position = _StartPos_Model;
        _Tween_震动 = _Tsf_Model.DOShakePosition(0.5f, 0.2f, 10, 90);
    }
}
