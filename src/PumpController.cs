/*
 * Operates a concrete pump: a tower swung by a cross-platform axis, a chain of boom arms each
 * driven by its own scrollbar within angle limits, a hose that swings down or back to rest, and a
 * spray that raycasts down to pour onto objects. FixedUpdate moves the parts only while the active
 * screen is a ScreenControl of the concrete-pump type, and each step sets playHydraulicSound.
 * Update passes that flag to HydraulicSound, which starts or stops the audio only when it changes.
 * Collision callbacks carrying an arm's GameObject set that arm's block flags, which ApplyCurving
 * honours. Two public button handlers toggle the hose and the spray.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using Constraction;

public class PumpController : VehicleControl
{
    [Header("VEHICLE COMPONENTS")]
    [SerializeField]
    Transform tower;
    [SerializeField]
    GameObject concreteSpray;
    [SerializeField]
    Transform concreteHose;
    [SerializeField]
    Transform hoseEnd;

    [Header("VEHICLE SETTINGS")]
    [SerializeField]
    float speedTower;
    [SerializeField]
    float speedHose;
    /// <summary>
    /// One entry per boom arm; InitializeSettings clears both block flags on each at Start.
    /// </summary>
    [SerializeField]
    ArmInput[] armsInputs;
    /// <summary>
    /// Only objects on these layers are hit by the pouring raycast.
    /// </summary>
    [SerializeField]
    LayerMask objectOnConcreteLayer;

    [Header("AUDIO")]
    [SerializeField]
    AudioSource hydraulicSound;

    private bool playHydraulicSound;
    private bool currentHydraulicStatus;
    public Vector3 vtest;
    public float vangle;
    private bool canMove;
    private List<Transform> arms;
    private float[] currentInput;
    /// <summary>
    /// The hose's local rest rotation at Start, eased back to when the hose is raised.
    /// </summary>
    private Quaternion defaultHoseRotation;
    private Quaternion defaultDown;
    private bool hoseLiftDown;
    private bool concreteClicked;
    private bool concreteStatus;
    private bool concreteHoseStatus;
    private GUIController guiController;

    void Subscribing()
    {
    }

    void Unsubscribing()
    {
    }

    void OnDestroy()
    {
        Unsubscribing();
    }

    void Start()
    {
        Subscribing();
        InitializeSettings();
        currentHydraulicStatus = false;

        guiController = MainController.instance.GetController<GUIController>();
    }

    void InitializeSettings()
    {
        concreteStatus = false;
        concreteHoseStatus = false;
        concreteClicked = false;
        defaultHoseRotation = concreteHose.localRotation;
        defaultDown = Quaternion.Euler(Vector3.forward);
        foreach (ArmInput armInput in armsInputs)
        {
            armInput.canMoveUp = true;
            armInput.canMoveDown = true;
        }
    }

    void Update()
	{
        // Off the control screen the body is released and the sound stopped.
        if (!guiController.isActiveScreen<ScreenControl>())
        {
            GetComponent<Rigidbody>().isKinematic = false;
            HydraulicSound(false);
            return;
        }

        // Uses the flag left by the most recent FixedUpdate.
        HydraulicSound(playHydraulicSound);
    }

	void FixedUpdate()
    {
        // Reset each physics step; any part that moves sets it again.
        playHydraulicSound = false;

        // The Unity object test treats a missing or non-ScreenControl screen as false, so the pump
        // also stops on another vehicle's screen.
        if (!(guiController.activeScreen as ScreenControl) || (guiController.activeScreen as ScreenControl).type != CarType.СoncretePump)
        {
            GetComponent<Rigidbody>().isKinematic = false;
            HydraulicSound(false);
            return;
        }

        // In work mode the body is frozen once nearly still; nothing in this branch releases it
        // again.
        if (guiController.activeScreen as ScreenControl && (guiController.activeScreen as ScreenControl).ScreenMode == ScreenControl.DrivingMode.WORKMODE)
        {
            StopMoving();
        }

        Tower();
        Arm();
        Hose();
    }

    void Hose()
    {
        if (hoseLiftDown)
        {
            // Slerp with t = speedHose × deltaTime covers a fixed fraction of the remaining angle
            // each step (e.g. 2 × 0.02 = 4%), so the hose eases toward the fixed world rotation.
            concreteHose.rotation = Quaternion.Slerp(concreteHose.rotation, Quaternion.Euler(Vector3.down), speedHose * Time.deltaTime);

            // Pouring happens only while the hose is lowered and the spray is on.
            if (concreteClicked)
            {
                RaycastHit hit = new RaycastHit();

                // A 50-unit ray down from the hose end; the hit object gets both messages every
                // physics step while spraying, and objects with no handler are skipped without
                // error.
                if (Physics.Raycast(hoseEnd.position, Vector3.down, out hit, 50, objectOnConcreteLayer))
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.DrawRay(hoseEnd.position, 10 * Vector3.down, Color.red);
                    }

                    hit.transform.gameObject.SendMessage("Pour", SendMessageOptions.DontRequireReceiver);
                    hit.transform.gameObject.SendMessage("CheckCollider", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            concreteHose.localRotation = Quaternion.Slerp(concreteHose.localRotation, defaultHoseRotation, speedHose * Time.deltaTime);
        }
    }

    /// <summary>
    /// Linear search by arm transform; returns null when no entry matches.
    /// </summary>
    ArmInput FindArm(GameObject arm)
    {
        foreach (ArmInput armInput in armsInputs)
        {
            if (armInput.arm == arm.transform)
            {
                return (armInput);
            }
        }
        return (null);
    }

    /// <summary>
    /// Blocks only the direction currently pushed: bar at 1 blocks raising, at 0 blocks lowering,
    /// middle values block nothing.
    /// </summary>
    void OnCollisionDetected(GameObject obj)
    {
        ArmInput armInput = FindArm(obj);
        if (armInput.input.value == 1)
        {
            armInput.canMoveUp = false;
        }

        if (armInput.input.value == 0)
        {
            armInput.canMoveDown = false;
        }
    }

    /// <summary>
    /// Ending contact clears both blocks at once.
    /// </summary>
    void OnCollisionFinished(GameObject obj)
    {
        ArmInput armInput = FindArm(obj);
        armInput.canMoveUp = true;
        armInput.canMoveDown = true;
    }

    void Tower()
	{
        // The axis value times speedTower gives degrees per second around world Y.
        float input = CrossPlatformInputManager.GetAxis("ConcretePumpHorizontal");
        ApplyRotation(tower, input, speedTower);
    }

	void Arm()
    {
        foreach (ArmInput armInput in armsInputs)
        {
            float input = armInput.input.value;
            ApplyCurving(armInput.arm, input, armInput.speed, armInput.xRotAxis, armInput.yRotAxis, armInput.zRotAxis, armInput.minAngle, armInput.maxAngle, armInput);
        }
    }

	void ApplyRotation(Transform rotator, float input, float speed)
	{
		if (input != 0)
        {
            rotator.eulerAngles += new Vector3(0, speed * input * Time.deltaTime, 0);
            playHydraulicSound = true;
        }
	}

    /// <summary>
    /// Uses the same end-only convention: bar at 1 rotates forward, 0 backward, other values or a
    /// blocked direction give zero. The arm rotates about its own X axis, then the signed angle
    /// between parent.up and arm.up is measured; outside [minAngle, maxAngle] the step is undone
    /// and the sound flag cleared. Example: limits −10..80, arm at 79.5, step +1 gives 80.5, so it
    /// reverts to 79.5.
    /// </summary>
    float ApplyCurving(Transform rotator, float input, float speed, bool xAxis, bool yAxis, bool zAxis, float minAngle, float maxAngle,  ArmInput armInput)
    {
        Vector3 rotationAxis = Vector3.zero;
        float correction = speed;
        if (xAxis)
        {
            rotationAxis = Vector3.right;
        }
        if (yAxis)
        {
            rotationAxis = Vector3.up;
        }
        if (zAxis)
        {
            rotationAxis = Vector3.forward;
        }
        
        if (input == 1)
        {
            playHydraulicSound = true;
            if (!armInput.canMoveUp)
            {
                correction = 0;
            }
        }
        else if (input == 0)
        {
            correction *= -1;
            playHydraulicSound = true;
            if (!armInput.canMoveDown)
            {
                correction = 0;
            }
        }
        else
        {
            correction = 0;
        }
        
        correction *= Time.deltaTime;

        rotator.Rotate(Vector3.right, correction);

        // Cross(parent.right, parent.up) is the parent's forward axis, so the angle is positive
        // when the arm leans toward the parent's front.
        float angle = DirectionAngle(armInput.parent.up, rotator.up, Vector3.Cross(armInput.parent.right, armInput.parent.up));
        if (angle < minAngle || angle > maxAngle)
        {
            playHydraulicSound = false;
            rotator.Rotate(Vector3.right, -1 * correction);
        }
        return input;
    }

    /// <summary>
    /// Vector3.Angle gives 0..180; negating it when to points against direction yields −180..180.
    /// </summary>
    float DirectionAngle(Vector3 from, Vector3 to, Vector3 direction)
    {
        float val = Vector3.Angle(from, to);
        if (Vector3.Dot(to, direction) < 0)
        {
            val *= -1;
        }
        return val;
    }

    void StopMoving()
    {

        if (GetComponent<Rigidbody>().velocity.magnitude < 0.3f)
        {
            GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    void HydraulicSound(bool enable)
    {
        if (currentHydraulicStatus != enable)
        {
            if (enable)
            {
                hydraulicSound.Play();
            }
            else
            {
                hydraulicSound.Stop();
            }
            currentHydraulicStatus = enable;
        }
    }

    /// <summary>
    /// Each click toggles the hose between lowered and raised.
    /// </summary>
    public void OnHoseButtonClicked()
    {
        concreteHoseStatus = !concreteHoseStatus;
        hoseLiftDown = concreteHoseStatus;
    }

    /// <summary>
    /// Each click toggles the spray object and the pouring raycast together.
    /// </summary>
    public void OnConcreteButtonClicked()
    {
        concreteStatus = !concreteStatus;
        concreteSpray.SetActive(concreteStatus);
        concreteClicked = concreteStatus;
    }
}

/// <summary>
/// Inspector settings for one boom arm: the arm and the parent its angle is measured against, its
/// scrollbar, rotation-axis flags, angle limits and speed, plus block flags set at runtime by
/// collision callbacks.
/// </summary>
[System.Serializable]
public class ArmInput
{
    public Transform arm;
    public Transform parent;
    public Scrollbar input;
    public bool xRotAxis;
    public bool yRotAxis;
    public bool zRotAxis;
    public float minAngle;
    public float maxAngle;
    public bool xMoveAxis;
    public bool yMoveAxis;
    public bool zMoveAxis;
    public float minLength;
    public float maxLength;
    public float speed;
    public bool canMoveUp;
    public bool canMoveDown;
}
