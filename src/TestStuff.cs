/*
 * Debug-only helpers: the object disables itself outside development builds, and inspector
 * context-menu entries set Time.timeScale to 0.5, 1, 2 or 4 to slow or speed up play.
 */
using UnityEngine;
using Constraction;
using UnityEngine.UI;

public class TestStuff : MonoBehaviour {

    private void Start()
    {
        if (!Debug.isDebugBuild) gameObject.SetActive(false);
    }    

    [ContextMenu("SetTimeScaleX0.5")]
    public void TimeSet05()
    {
        Time.timeScale = 0.5f;
    }
    [ContextMenu("SetTimeScaleX1")]
    public void TimeSet1()
    {
        Time.timeScale = 1;
    }
    [ContextMenu("SetTimeScaleX2")]
    public void TimeSet2()
    {
        Time.timeScale = 2;
    }
    [ContextMenu("SetTimeScaleX4")]
    public void TimeSet4()
    {
        Time.timeScale = 4;
    }
}
