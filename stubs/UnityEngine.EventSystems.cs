// Stand-in for the Unity engine's event system (UnityEngine.EventSystems): the pointer handlers
// that the host calls as a touch goes down on a slider and comes up.
namespace UnityEngine.EventSystems;

public class PointerEventData
{
}

public interface IPointerDownHandler
{
    void OnPointerDown(PointerEventData eventData);
}

public interface IPointerUpHandler
{
    void OnPointerUp(PointerEventData eventData);
}
