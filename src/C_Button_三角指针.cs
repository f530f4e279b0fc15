/*
 * Shows a pointer object while the mouse pointer hovers over this UI element and hides it
 * otherwise, starting hidden when the scene starts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class C_Button_三角指针 : MonoBehaviour
    , IPointerEnterHandler
    , IPointerExitHandler
{
    public GameObject _GO_三角指针;



    void Start()
    {
        _GO_三角指针.SetActive(false);
    }


    public void OnPointerEnter(PointerEventData eventData)
    {
        _GO_三角指针.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        _GO_三角指针.SetActive(false);
    }
}
