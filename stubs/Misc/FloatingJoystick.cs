// Stands in for the on-screen joystick asset (FloatingJoystick): the direction a touch drag gives.
// SetInput is the driver the host and tests use in place of a drag; releasing the pointer centres it.
using UnityEngine;
using UnityEngine.EventSystems;

public class FloatingJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    Vector2 _input;
    public Vector2 Direction => _input;

    /// <summary>Drag direction, each axis -1..1; its length is capped at 1.</summary>
    public void SetInput(Vector2 direction) => _input = direction.magnitude > 1 ? direction.normalized : direction;

    public void OnPointerDown(PointerEventData eventData) { }
    public void OnPointerUp(PointerEventData eventData) => _input = Vector2.zero;
}
