// Replacements for the joystick assets CN Controls (CnControls) and the standard assets' input
// (UnityStandardAssets.CrossPlatformInput): axes read from the table that the host sets.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => EngineHost.axes.TryGetValue(axisName, out float value) ? value : 0;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => CnControls.CnInputManager.GetAxis(name);
    }
}
