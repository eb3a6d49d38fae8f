using UnityEngine;

namespace Constraction;

/// <summary>
/// The game's root: holds the controllers (the GUI, the missions) on its object and its
/// children, and hands them to the scripts.
/// </summary>
public class MainController : MonoBehaviour
{
    public static MainController instance;

    void Awake()
    {
        instance = this;
    }

    public T GetController<T>() where T : Component
    {
        return GetComponentInChildren<T>();
    }
}
