/*
 * Controls a rig whose chassis slides relative to a leg base, with two legs tilted about X and a
 * bridge lowered while held. Each frame HandTurn reads four ManipulatorScrollbars, turning a
 * pressed bar's value minus 0.5 into signed input, and LeverTurner then reacts to isTouching.
 * While isTouching[0] holds, the body is kinematic, the leg base is detached so the chassis can
 * slide along it, and the chassis and second-leg controls are enabled; otherwise the leg base is
 * re-parented and rides with the car. ChangeCam swaps the main camera between the RCC follow view
 * and a fixed bridge view, and BrakesOn halts the car.
 */
using UnityEngine;
using UnityEngine.UI;

public class SLJ900Controller : MonoBehaviour
{
    public Transform firstLeg;
    public Transform legBase;
    public Transform secondLeg;
    public Transform bridge;
    public Collider bridgeCollider;
    public Transform bridgeCamTransform;
    bool isBridgeCamera;
    public float turnSpeed;
    public float shiftSpeed;


    [SerializeField]
    private ManipulatorScrollbar moveChassisInput;
    [SerializeField]
    private ManipulatorScrollbar firstLegInput;
    [SerializeField]
    private ManipulatorScrollbar secondLegInput;
    [SerializeField]
    private ManipulatorScrollbar bridgeLegInput;

    private Rigidbody rb;
    private RCCCarControllerV2 rcc;

    public Button changeControllButton;

    Scrollbar moveChassisScrollbar;
    Scrollbar secondLegScrollbar;
    Scrollbar bridgeLegScrollbar;

    /// <summary>
    /// Index 0 gates the leg controls and index 1 the bridge control in LeverTurner.
    /// </summary>
    public bool[] isTouching;

    void Start ()
    {
        rcc = GetComponent<RCCCarControllerV2>();
        moveChassisScrollbar = moveChassisInput.GetComponent<Scrollbar>();
        secondLegScrollbar = secondLegInput.GetComponent<Scrollbar>();
        bridgeLegScrollbar = bridgeLegInput.GetComponent<Scrollbar>();

        rb = GetComponent<Rigidbody>();
        bridgeCollider.enabled = false;
    }
	
	void Update ()
    {
        HandTurn();
        LeverTurner();
	}

    void LeverTurner()
    {
        if (isTouching[0])
        {
            rb.isKinematic = true;
            secondLegScrollbar.interactable = true;
            moveChassisScrollbar.interactable = true;
            changeControllButton.interactable = false;
            legBase.SetParent(null);
            if (isBridgeCamera) bridgeCollider.enabled = true;

            if(isTouching[1]) bridgeLegScrollbar.interactable = true;
            else
                bridgeLegScrollbar.interactable = false;
        }

        else
        {
            rb.isKinematic = false;
            secondLegScrollbar.interactable = false;
            bridgeLegScrollbar.interactable = false;
            moveChassisScrollbar.interactable = false;
            changeControllButton.interactable = true;
            bridgeCollider.enabled = false;
            legBase.SetParent(transform);
        }
    }

    void HandTurn()
    {
        // A pressed bar gives −0.5 to 0.5 centred on its midpoint; a released bar gives 0.
        float moveChassisInputValue = moveChassisInput.pressed ? moveChassisInput.value - 0.5f : 0f;
        float firstLegInputValue = firstLegInput.pressed ? firstLegInput.value - 0.5f : 0f;
        float secondLegInputValue = secondLegInput.pressed ? secondLegInput.value - 0.5f : 0f;
        // The bridge input is 1 only while its bar is held at 0, so the bridge only ever lowers,
        // at one unit per second in world space.
        float bridgeLegInputValue = bridgeLegInput.pressed && bridgeLegInput.value == 0 ? 1 : 0f;

        ApplyXRotation(firstLeg, firstLegInputValue, turnSpeed);
        ApplyXRotation(secondLeg, secondLegInputValue, turnSpeed);
        bridge.position += Vector3.up * -bridgeLegInputValue * Time.deltaTime;

        // The chassis can slide only where the slide leaves it within 9 units of the leg base.
        if (Vector3.Distance(transform.position + transform.forward * moveChassisInputValue * Time.deltaTime * shiftSpeed, legBase.position) < 9f)
        {
            MoveWithLegBase(moveChassisInputValue);
        }
    }

    void ApplyXRotation(Transform rotator, float input, float speed)
    {
        if (input != 0)
        {
            // Adds input × deltaTime to the quaternion's x component, clamps it to −0.7..0.6,
            // keeps w and zeroes y and z; e.g. input 0.5 at 0.02 s adds 0.01.
            float rotationX = Mathf.Clamp(rotator.localRotation.x + input * Time.deltaTime, -0.7f, 0.6f);
            rotator.localRotation = new Quaternion(rotationX, 0, 0, rotator.localRotation.w);
        }
    }

    /// <summary>
    /// The leg base's world position is saved and restored, so only the chassis moves even while
    /// the base is still its child.
    /// </summary>
    void MoveWithLegBase(float input)
    {
        Vector3 legBasePosition = legBase.position;
        Vector3 shift = transform.forward * input * Time.deltaTime * shiftSpeed;
        transform.position +=shift;
        legBase.position = legBasePosition;
    }

    /// <summary>
    /// First call parks the camera at the bridge pose with both RCC camera scripts off; the next
    /// call re-enables only RCCCarCamera, leaving the orbit script disabled.
    /// </summary>
    public void ChangeCam()
    {
        if(!isBridgeCamera)
        {
            Camera.main.GetComponent<RCCCarCamera>().enabled = false;
            Camera.main.GetComponent<RCCCameraOrbit>().enabled = false;
            Camera.main.transform.localPosition = bridgeCamTransform.localPosition;
            Camera.main.transform.localRotation = bridgeCamTransform.localRotation;
            isBridgeCamera = true;
        }
        else
        {
            Camera.main.GetComponent<RCCCarCamera>().enabled = true;
            isBridgeCamera = false;
        }
    }

    /// <summary>
    /// Sets full brake and zeroes both the rigidbody velocity and the controller's speed, so the
    /// car stops at once.
    /// </summary>
    public void BrakesOn()
    {
        rcc.brakeInput = 1;
        rb.velocity = Vector3.zero;
        rcc.speed = 0;
    }
}
