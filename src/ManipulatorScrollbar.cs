using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A slider of the rig that knows whether it is held: pressed from the pointer going down on it
/// until the pointer comes up.
/// </summary>
public class ManipulatorScrollbar : Scrollbar, IPointerDownHandler, IPointerUpHandler
{
    public bool pressed;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;
    }
}
