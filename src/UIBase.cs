/*
 * Base class for panels. It finds the CanvasGroup on the same object the first time it is needed,
 * and it offers a visibility flag that sets that group's alpha and raycast blocking together.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public abstract class UIBase : MonoBehaviour
{
    protected CanvasGroup _mCG;
    public CanvasGroup _CG
    {
        get
        {
            if (_mCG == null)
            {
                _mCG = GetComponent<CanvasGroup>();
            }

            return _mCG;
        }
    }

    protected bool _m可见性;
    public virtual bool _可见性
    {
        get
        {
            return _m可见性;
        }
        set
        {
            if (value) //要可见
            {
                _CG.alpha = 1;
            }
            else //要不可见
            {
                _CG.alpha = 0;
            }

            // A hidden panel also stops blocking raycasts, so clicks pass through to whatever is
            // under it.
            _CG.blocksRaycasts = value;

            _m可见性 = value;
        }
    }
}
