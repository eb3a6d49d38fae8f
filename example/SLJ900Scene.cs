/*
 * Builds the bridge-laying rig on the shared game scene: a rigidbody root with a car controller
 * and the rig's controller, the two legs, the leg base, a bridge with a collider, the bridge
 * camera's place, and a main camera with both car-camera behaviours. Transforms, speed, touch
 * flags and the camera button go straight into the controller's public fields. The four sliders,
 * which track whether they are held, are passed in through Set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example;

/// <summary>
/// The bridge-laying rig: two legs, the leg base 4 ahead, the bridge, the bridge camera's place
/// and the main camera. CarType names no rig: its screen keeps the enum's first value.
/// </summary>
public class SLJ900Scene : GameScene
{
    public SLJ900Controller controller;
    public Rigidbody body;
    public RCCCarControllerV2 carController;
    public Camera mainCamera;
    public ManipulatorScrollbar moveChassisInput;
    public ManipulatorScrollbar firstLegInput;
    public ManipulatorScrollbar secondLegInput;
    public ManipulatorScrollbar bridgeLegInput;

    public SLJ900Scene() : base(default)
    {
        Transform root = Part("SLJ900", null, Vector3.zero);
        body = root.gameObject.AddComponent<Rigidbody>();
        carController = root.gameObject.AddComponent<RCCCarControllerV2>();
        controller = root.gameObject.AddComponent<SLJ900Controller>();
        // The legs sit 5 ahead and 5 behind the root, 1 up.
        controller.firstLeg = Part("FirstLeg", root, new Vector3(0, 1, 5));
        controller.secondLeg = Part("SecondLeg", root, new Vector3(0, 1, -5));
        controller.legBase = Part("LegBase", root, new Vector3(0, 0, 4));
        controller.bridge = Part("Bridge", root, new Vector3(0, 3, 0));
        controller.bridgeCollider = controller.bridge.gameObject.AddComponent<BoxCollider>();
        controller.bridgeCamTransform = Part("BridgeCam", root, new Vector3(0, 6, -8));
        // Pitched 20 degrees about x, which in Unity tips the view downward.
        controller.bridgeCamTransform.localRotation = Quaternion.Euler(new Vector3(20, 0, 0));
        controller.shiftSpeed = 2;
        // One flag per leg, both starting false; Program sets them to mark a leg touching.
        controller.isTouching = new bool[2];
        controller.changeControllButton = Add<Button>("ChangeControllButton", screen.transform);
        // A child of the root, 12 behind and 4 up, so it moves with the rig.
        mainCamera = Add<Camera>("Main Camera", root, new Vector3(0, 4, -12));
        mainCamera.gameObject.AddComponent<RCCCarCamera>();
        mainCamera.gameObject.AddComponent<RCCCameraOrbit>();
        moveChassisInput = Slider<ManipulatorScrollbar>("MoveChassisInput");
        firstLegInput = Slider<ManipulatorScrollbar>("FirstLegInput");
        secondLegInput = Slider<ManipulatorScrollbar>("SecondLegInput");
        bridgeLegInput = Slider<ManipulatorScrollbar>("BridgeLegInput");
        Set(controller, "moveChassisInput", moveChassisInput, "firstLegInput", firstLegInput, "secondLegInput", secondLegInput,
            "bridgeLegInput", bridgeLegInput);
    }
}
