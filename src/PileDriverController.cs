/*
 * Drives a tracked pile driver's work equipment each frame: the tower swing, a drill that moves
 * and spins on its local Y axis, a tube that moves on the same axis, and a hook cable that
 * lengthens and shortens. In drive mode Update only scrolls the track textures, releases the
 * rigidbody and silences the hydraulics. Otherwise it freezes the body once it is nearly still and
 * runs drilling, hooking and tubing; each step sets the shared playHydraulicSound flag, and the
 * audio starts or stops only when that flag differs from currentHydraulicStatus. The drill and the
 * tube limit each other through drillTubeOffset, captured at Start. Drill depth sets
 * drillUnderTerrain, which locks the tower swing and toggles the drill button.
 */
using CnControls;
using Constraction;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class PileDriverController : VehicleControl
{
    [Header("VEHICLE COMPONENTS")]
    [SerializeField]
    Transform arm;
    [SerializeField]
    Transform tower;
    [SerializeField]
    Transform drill;
    [SerializeField]
    Material leftTrack;
    [SerializeField]
    Material rightTrack;
    [SerializeField]
    Transform hook;
    [SerializeField]
    Transform trossAnchor;
    [SerializeField]
    Transform tross;
    [SerializeField]
    Transform drillTubeAnchor;
    [SerializeField]
    Transform drillAnchor;
    [SerializeField]
    Transform tube;
    [SerializeField]
    Transform tubeAnchor;
    [SerializeField]
    Transform tubeAnchorTower;

    [Header("VEHICLE SETTINGS")]
    [SerializeField]
    float speedTower;
    [SerializeField]
    float speedDrill;
    [SerializeField]
    float speedRotDrill;
    [SerializeField]
    float speedHook;
    [SerializeField]
    float minDrillPosition;
    [SerializeField]
    float maxDrillPosition;
    [SerializeField]
    float maxTrosLength;
    [SerializeField]
    float minTubePosition;
    [SerializeField]
    float maxTubePosition;
    [SerializeField]
    float speedRotTubing;
    [SerializeField]
    float speedMovTubing;

    [Header("VEHICLE INPUT")]
    [SerializeField]
    Scrollbar drillControls;
    [SerializeField]
    Scrollbar tubeControls;
    [SerializeField]
    Scrollbar hookCraneControl;

    [Header("AUDIO")]
    [SerializeField]
    AudioSource hydraulicSound;

    [Header("KEYS")]
    [SerializeField]
    string keyInCorrectZone;

    private bool playHydraulicSound;
    private bool currentHydraulicStatus;
    public float vtest;
    private Deformer deformer;
    private bool inCorrectZone;
    /// <summary>
    /// Local Y gap between tube and drill at Start; ApplyDrilling and ApplyTubing keep the gap from
    /// ever shrinking below this value.
    /// </summary>
    private float drillTubeOffset;
    private bool drillUnderTerrain;
    /// <summary>
    /// Last drillUnderTerrain value Update acted on, so the drill button reacts only on a change.
    /// </summary>
    private bool currentDrillTerrainStatus;

    [SerializeField]
    private Button DrillButton;
    private GUIController guiController;

    void Start()
    {
        guiController = MainController.instance.GetController<GUIController>();
        InitializeSettings();
        FindDeformer();
        Subscribing();
    }

    void OnDestroy()
    {
        Unsubscribing();
    }

    void Subscribing()
    {
    }

    void Unsubscribing()
    {
    }

    void InitializeSettings()
    {
        currentDrillTerrainStatus = false;
        drillUnderTerrain = false;
        inCorrectZone = false;
        currentHydraulicStatus = false;
        // Example: tube at 200 and drill at 150 give an offset of 50, so the drill may rise no
        // higher than tube.y − 50 and the tube may sink no lower than drill.y + 50.
        drillTubeOffset = tube.localPosition.y - drill.localPosition.y;
    }

    void CorrectZoneHandler(string message)
    {
        // Any other message clears the flag, so the zone holds only until a different message
        // arrives.
        if (message == keyInCorrectZone) 
        {
            inCorrectZone = true;
        }
        else
        {
            inCorrectZone = false;
        }
    }

    void OnAttachTry(Transform obj, Transform newParent)
    {
        obj.SetParent(newParent);
    }

    void Update() 
    {

        // Drive mode skips all arm work, so the sound is stopped here and its status reset,
        // letting work mode start it again cleanly.
        if (((guiController.activeScreen as ScreenControl)!=null && (guiController.activeScreen as ScreenControl).ScreenMode == ScreenControl.DrivingMode.DRIVEMODE))
        {
            ApplyTrackOffset();
            GetComponent<Rigidbody>().isKinematic = false;
            HydraulicSound(false);
            currentHydraulicStatus = false;
            return;
        }

        // The body keeps simulating until it is below 0.3 units per second; once kinematic it
        // stays so until drive mode clears it.
        if (GetComponent<Rigidbody>().velocity.magnitude < 0.3f)
        {
            GetComponent<Rigidbody>().isKinematic = true;
        }
        // Reset every frame; any control that actually moves something sets it back to true below.
        playHydraulicSound = false;
        float valueX = CnInputManager.GetAxis("PileDriverMovingHorizontal");
        // The tower cannot swing while the drill is below terrain.
        if(drillUnderTerrain)
        {
            valueX = 0;
        }
        if(valueX != 0)
        {
            tower.eulerAngles += new Vector3(0, speedTower * valueX * Time.deltaTime, 0);
            playHydraulicSound = true;
        }

        ApplyDrilling();
        ApplyHooking();
        ApplyTubing();
        // Play or Stop is called only on a change, so the clip is not restarted every frame.
        if(currentHydraulicStatus != playHydraulicSound)
        {
            HydraulicSound(playHydraulicSound);
            currentHydraulicStatus = playHydraulicSound;
        }

        // Each change of drillUnderTerrain flips the button's enabled state and colour rather than
        // setting them from the flag, so the button stays in step only if it starts enabled with
        // the drill above terrain.
        if(currentDrillTerrainStatus != drillUnderTerrain)
        {
            currentDrillTerrainStatus = drillUnderTerrain;
            if(DrillButton.enabled)
            {
                DrillButton.enabled = false;
                DrillButton.image.color = Color.gray;
            }
            else
            {
                DrillButton.enabled = true;
                DrillButton.image.color = Color.white;
            }
        }
    }

    void ApplyHooking()
    {
        float distance = Vector3.Distance(hook.transform.position, trossAnchor.transform.position);
        // Signed: negative while the hook is above the anchor, so a raised hook counts as short.
        distance = hook.transform.position.y > trossAnchor.transform.position.y ? -distance : distance;
        // The cable lengthens only while the bar is at 0 and shorter than maxTrosLength, and
        // shortens only while at 1 and longer than 7; middle values hold it.
        if (hookCraneControl.value == 0  && distance < maxTrosLength)
        {
            // Scaling the cable in Y lengthens it; its first child marks the end the hook follows.
            tross.transform.localScale += speedHook * Vector3.up * Time.deltaTime;
            playHydraulicSound = true;
        }
        else if(hookCraneControl.value == 1 && distance > 7)
        {
            tross.transform.localScale += speedHook * Vector3.down * Time.deltaTime;
            playHydraulicSound = true;
        }
        // The hook is snapped to the cable end every frame, whether or not the cable moved.
        hook.transform.position = tross.GetChild(0).transform.position;
    }

    void ApplyDrilling()
    {
        // The drill's upper limit is the lower of the tube-derived bound and maxDrillPosition.
        float maxDrillY = tube.localPosition.y - drillTubeOffset;
        maxDrillY = Mathf.Min(maxDrillY, maxDrillPosition);
        ApplyYTransform(drillControls, drill, minDrillPosition, maxDrillY, speedDrill, true);
        // The same scrollbar drives rotation, so the drill still spins at either end of the bar
        // even when a Y limit stops its travel.
        ApplyYRotation(drillControls, drill, speedRotDrill);
        // A local Y below 145 counts as under terrain.
        if (drill.localPosition.y < 145)
        {
            drillUnderTerrain = true;
        }
        else
        {
            drillUnderTerrain = false;
        }
    }

    void ApplyTubing()
    {
        // The tube's lower limit is the higher of minTubePosition and drill.y + drillTubeOffset.
        float minTubeY = drill.localPosition.y + drillTubeOffset;
        minTubeY = Mathf.Max(minTubePosition, minTubeY);
        ApplyYTransform(tubeControls, tube, minTubeY, maxTubePosition, speedMovTubing, false);
    }

    /// <summary>
    /// Moves obj on local Y only when the bar sits exactly at an end: 1 raises, 0 lowers, anything
    /// else holds. The limit is checked before the step, so one step of speedMovement × deltaTime
    /// (e.g. 10 × 0.02 = 0.2) can pass it. With deformator set, terrain deformation is allowed only
    /// while lowering inside the correct zone; raising, holding or sitting at a limit turns it off.
    /// </summary>
    void ApplyYTransform(Scrollbar control, Transform obj, float minPos, float maxPos, float speedMovement, bool deformator)
    {
        float currentY = obj.localPosition.y;
        if (control.value == 1 && currentY < maxPos)
        {
            obj.transform.localPosition += new Vector3(0, speedMovement * Time.deltaTime, 0);
            playHydraulicSound = true;
            if (deformator)
            {
                deformer.canDeform = false;
            }
        }
        else if(control.value == 0 && currentY > minPos)
        {
            obj.transform.localPosition -= new Vector3(0, speedMovement * Time.deltaTime, 0);
            playHydraulicSound = true;
            if(deformator)
            {
                if (inCorrectZone)
                {
                    deformer.canDeform = true;
                }
                else
                {
                    deformer.canDeform = false;
                }
            }
        }
        else if (deformator)
        {
            deformer.canDeform = false;
        }
    }

    /// <summary>
    /// Spins obj about local Y with no angle limit: bar at 1 turns one way, at 0 the other.
    /// </summary>
    void ApplyYRotation(Scrollbar control, Transform obj, float speedRotation)
    {
        if (control.value == 1)
        {
            obj.transform.localEulerAngles += new Vector3(0, speedRotation * Time.deltaTime, 0);
            playHydraulicSound = true;
        }
        else if (control.value == 0)
        {
            obj.transform.localEulerAngles -= new Vector3(0, speedRotation * Time.deltaTime, 0);
            playHydraulicSound = true;
        }
    }

    void HydraulicSound(bool enable)
    {
        if (enable)
        {
            hydraulicSound.Play();
        }
        else
        {
            hydraulicSound.Stop();
        }
    }

    void ApplyTrackOffset()
    {
        float valueUpDown = CnInputManager.GetAxis("Vertical");
        float valueRightLeft = CnInputManager.GetAxis("Horizontal");

        // Both tracks scroll with body speed, back while the body moves backward.
        if (Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward) >= 0)
        {
            leftTrack.mainTextureOffset += new Vector2(0, -GetComponent<Rigidbody>().velocity.magnitude * Time.deltaTime);
            rightTrack.mainTextureOffset += new Vector2(0, -GetComponent<Rigidbody>().velocity.magnitude * Time.deltaTime);
        }
        else if (valueUpDown < 0 || (GetComponent<Rigidbody>().velocity.magnitude > 0.03f))
        {
            // Tracks scroll the other way when the body moves backward and either reverse is held
            // or speed exceeds 0.03.
            leftTrack.mainTextureOffset -= new Vector2(0, -GetComponent<Rigidbody>().velocity.magnitude * Time.deltaTime);
            rightTrack.mainTextureOffset -= new Vector2(0, -GetComponent<Rigidbody>().velocity.magnitude * Time.deltaTime);
        }
        // Steering scrolls the two tracks in opposite directions at 3 × input per second, so
        // turning in place still animates them.
        leftTrack.mainTextureOffset -= new Vector2(0, valueRightLeft * 3 * Time.deltaTime);
        rightTrack.mainTextureOffset += new Vector2(0, valueRightLeft * 3 * Time.deltaTime);
    }

    void FindDeformer()
    {
        // The first Deformer on this object or its children; ApplyYTransform switches its
        // canDeform.
        deformer = GetComponentInChildren<Deformer>();
    }
}
