/*
 * Single-image bar: fill is currVal / maxVal, e.g. 30 / 120 gives 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUI_能量条 : MonoBehaviour
{
    [SerializeField] public Image _Img_实;

    public virtual void F_SetVal(float currVal, float maxVal)
    {
        _Img_实.fillAmount = currVal / maxVal;
    }
}
