// Stand-in for the Unity engine's host (UnityEngine): the player loop, scene loading's setting of
// serialized fields, the joysticks' axes, and their reset between runs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// <summary>
/// What the engine does around the scripts, driven by the example or a test.
/// </summary>
public static class EngineHost
{
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal static readonly List<GameObject> objects = new List<GameObject>();

    public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    /// <summary>
    /// One frame of the given seconds on the enabled behaviours of active objects.
    /// </summary>
    public static void Step(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (string message in new[] { "Awake", "Start", "FixedUpdate", "Update" })
        {
            // Each behaviour gets Awake and Start once, at its first frame.
            foreach (MonoBehaviour behaviour in behaviours.Where(b => IsLive(b) && (message.EndsWith("Update") || b.calledOnce.Add(message))))
            {
                Call(behaviour, message);
            }
        }
        foreach (MonoBehaviour behaviour in behaviours.Where(IsLive))
        {
            foreach (IEnumerator routine in behaviour.coroutines.ToList())
            {
                // A routine waits out its WaitForSeconds, then runs on to its next yield.
                bool waiting = routine.Current is WaitForSeconds wait && (wait.seconds -= Time.deltaTime) > 0;
                if (!waiting && !routine.MoveNext())
                {
                    behaviour.coroutines.Remove(routine);
                }
            }
        }
    }

    private static bool IsLive(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

    // Calls the method of that name, private ones too, with the value when it takes one.
    internal static void Call(MonoBehaviour behaviour, string methodName, object value = null)
    {
        MethodInfo method = behaviour.GetType().GetMethod(methodName, Members);
        object[] arguments = method?.GetParameters().Length == 1 ? new[] { value } : null;
        method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    public static void Set(object target, string fieldName, object value)
    {
        target.GetType().GetField(fieldName, Members).SetValue(target, value);
    }

    public static void Reset()
    {
        objects.Clear();
        axes.Clear();
        Time.timeScale = 1;
        Debug.isDebugBuild = true;
        SceneManager.active = default;
    }
}
