/*
 * Passes pointer press and release from Unity's event system on to two C# events, so listeners can
 * react to both the start and the end of a press.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class MyButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Both events start with an empty delegate, so Invoke works even when nothing has subscribed.
    /// </summary>
    public event Action _Down = () => {};
    public event Action _Up = () => { };

    public void OnPointerDown(PointerEventData eventData)
    {
        _Down.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _Up.Invoke();
    }
}
