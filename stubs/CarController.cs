// Stand-in for the car controller asset's classes: plain behaviours that hold what the scripts
// set; they drive neither the car nor the camera.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float brakeInput;
    public float speed;
}

public class RCCCarCamera : MonoBehaviour
{
}

public class RCCCameraOrbit : MonoBehaviour
{
}
