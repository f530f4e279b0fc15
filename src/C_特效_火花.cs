/*
 * Spark effect: F_Init points the model in a random direction and uses the timer manager to
 * destroy the object 0.1 seconds later.
 */
using UnityEngine;
using BELTELIO;
using DG.Tweening;
public class C_特效_火花 : C_特效
{
    public Transform _Tsf_Model;
    public void F_Init(Vector2 dir)
    {
        _Tsf_Model.right = Random.insideUnitCircle;
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(gameObject, this.GetHashCode(), 0.1f, () =>
        {
            Destroy(gameObject);
        });
    }
}
