using UnityEngine;

namespace Constraction;

/// <summary>
/// Base of the screens that GUIController shows.
/// </summary>
public class BaseScreen : MonoBehaviour
{
}
