// Stand-in for the Unity engine's UI (UnityEngine.UI): the sliders, buttons and images that the
// scripts read and switch. Nothing is drawn; the host sets a slider's value as a touch would.
namespace UnityEngine.UI;

public class Selectable : MonoBehaviour
{
    public bool interactable = true;
    public Image image;
}

public class Scrollbar : Selectable
{
    public float value;
}

public class Button : Selectable
{
}

public class Image : MonoBehaviour
{
    public Color color = Color.white;
}
