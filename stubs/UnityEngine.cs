// Stand-in for the Unity engine (UnityEngine), which this machine lacks: objects, components,
// attributes, time and debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// Base of the engine's objects; as in the engine, a missing object converts to false.
/// </summary>
public class Object
{
    public string name;

    public static implicit operator bool(Object exists) => exists is not null;

    public static T FindObjectOfType<T>() where T : Component
    {
        return EngineHost.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c is not null);
    }
}

/// <summary>
/// An object of the scene: its name, layer, active state and components, Transform first.
/// </summary>
public class GameObject : Object
{
    public int layer;
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        EngineHost.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

    public Transform transform => (Transform)components[0];

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

    public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

    public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null);

    public void SendMessage(string methodName, object value)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            EngineHost.Call(behaviour, methodName, value);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

    /// <summary>
    /// Depth first through this object and its children, active ones only.
    /// </summary>
    public T GetComponentInChildren<T>() where T : class
    {
        T found = gameObject.activeInHierarchy ? GetComponent<T>() : null;
        for (int i = 0; found is null && i < transform.childCount; i++)
        {
            found = transform.GetChild(i).GetComponentInChildren<T>();
        }
        return found;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

/// <summary>
/// A script: the host loop calls its message methods by name and runs its coroutines.
/// </summary>
public class MonoBehaviour : Behaviour
{
    internal readonly HashSet<string> calledOnce = new HashSet<string>();
    internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            coroutines.Add(routine);
        }
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public enum SendMessageOptions
{
    RequireReceiver,
    DontRequireReceiver
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class SerializeField : Attribute
{
}

public class ContextMenu : Attribute
{
    public ContextMenu(string itemName)
    {
    }
}

public static class Time
{
    public static float timeScale = 1;

    public static float deltaTime { get; internal set; }
}

public static class Debug
{
    public static bool isDebugBuild = true;

    public static void DrawRay(Vector3 start, Vector3 direction, Color color)
    {
    }
}
