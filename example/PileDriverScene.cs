/*
 * Builds the pile driver's rig on the shared game scene. Its tower, mast, drill, tube, cable and
 * hook hang from a rigidbody root that also has the hydraulic sound. The three sliders and the
 * drill button sit on the control screen. The controller receives all of these, plus the track
 * materials, the zone key and its speeds and limits, through one Set call.
 */
using Constraction;
using UnityEngine;
using UnityEngine.UI;

namespace Example;

/// <summary>
/// The pile driver: the tower, the drill at local height 150 under the tube, the cable hanging 8
/// from its anchor. CarType names no pile driver: its screen keeps the enum's first value.
/// </summary>
public class PileDriverScene : GameScene
{
    /// <summary>
    /// Program sends this key with CorrectZoneHandler; it must equal the keyInCorrectZone given to
    /// the controller below.
    /// </summary>
    public const string ZoneKey = "PileZone";

    public PileDriverController controller;
    public Rigidbody body;
    public AudioSource hydraulicSound;
    public Transform tower;
    public Transform drill;
    public Transform tube;
    public Transform trossAnchor;
    public Transform hook;
    public Scrollbar drillControls;
    public Scrollbar tubeControls;
    public Scrollbar hookCraneControl;
    public Button drillButton;
    public Material leftTrack = new Material();
    public Material rightTrack = new Material();

    public PileDriverScene() : base(default)
    {
        Transform root = Part("PileDriver", null, Vector3.zero);
        body = root.gameObject.AddComponent<Rigidbody>();
        hydraulicSound = root.gameObject.AddComponent<AudioSource>();
        tower = Part("Tower", root, Vector3.up);
        Transform mast = Part("Mast", tower, new Vector3(0, 0, 2));
        // Scales everything under the mast, so the drill's local height 150 lies 3 units above the
        // mast and the tube's 160 lies 3.2 above it.
        mast.localScale = new Vector3(0.02f, 0.02f, 0.02f);
        drill = Part("Drill", mast, new Vector3(0, 150, 0));
        drill.gameObject.AddComponent<Deformer>();
        tube = Part("Tube", mast, new Vector3(0, 160, 0));
        trossAnchor = Part("TrossAnchor", tower, new Vector3(0, 8, 4));
        Transform tross = Part("Tross", trossAnchor, Vector3.zero);
        // Stretched 8 along y, so TrossEnd's local -1 puts the cable's end 8 below the anchor.
        tross.localScale = new Vector3(1, 8, 1);
        Part("TrossEnd", tross, Vector3.down);
        // The hook starts at the tower's origin, 8 below the anchor, which is the first cable
        // length Program prints.
        hook = Part("Hook", tower, Vector3.zero);
        drillControls = Slider<Scrollbar>("DrillControls");
        tubeControls = Slider<Scrollbar>("TubeControls");
        hookCraneControl = Slider<Scrollbar>("HookCraneControl");
        drillButton = Add<Button>("DrillButton", screen.transform);
        // Gives the button an image so Program can read its red channel.
        drillButton.image = drillButton.gameObject.AddComponent<Image>();
        controller = root.gameObject.AddComponent<PileDriverController>();
        // Each name must match the controller's member exactly, including DrillButton with its
        // capital D; the f suffixes keep the numbers float rather than double.
        Set(controller, "tower", tower, "drill", drill, "tube", tube, "hook", hook, "trossAnchor", trossAnchor, "tross", tross,
            "leftTrack", leftTrack, "rightTrack", rightTrack, "drillControls", drillControls, "tubeControls", tubeControls,
            "hookCraneControl", hookCraneControl, "DrillButton", drillButton, "hydraulicSound", hydraulicSound, "keyInCorrectZone", ZoneKey,
            "speedTower", 30f, "speedDrill", 5f, "speedRotDrill", 90f, "speedHook", 2f, "speedMovTubing", 5f,
            "minDrillPosition", 130f, "maxDrillPosition", 165f, "minTubePosition", 150f, "maxTubePosition", 180f, "maxTrosLength", 12f);
    }
}
