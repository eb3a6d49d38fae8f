/*
 * Tracks an excavator scoop's tilt to decide when it fills with ground and when it dumps it.
 * Update computes a signed angle between world up and the scoop's right axis, negative when that
 * axis points horizontally toward the excavator, then runs Dig and EmptyScoop and updates
 * scoopOpen. Dig fills the scoop and deforms the terrain when the public correctZone and
 * underGround flags allow it and the scoop is empty; these and scoopOverTruck are set outside this
 * class. EmptyScoop dumps the load when the door is open or an excavator has tilted the scoop
 * open, advancing the fill task when over a truck. The door button toggles and tweens the door.
 */
using Constraction;
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class ScoopController : MonoBehaviour {

    [Header("KEYS")]
    public string keyEmptyScoop;
    public string keyOverTruckGround;

    [Header("SETTINGS")]
    [SerializeField]
    private GameObject scoop;
    [SerializeField]
    private Transform excavator;
    [SerializeField]
    private LayerMask layerToDig;
    [SerializeField]
    private GameObject pointDigging;
    // ground
    [SerializeField]
    private GameObject ground; 
    [SerializeField]
    private ParticleSystem groundEffect;
    // garbage
    [SerializeField]
    private GameObject garbage; 
    [SerializeField]
    private ParticleSystem garbageEffect;  
    // scoop door
    public Transform scoopDoor; 
    // Components
    private Deformer deformer;  
    // angle from normal
    public float maxAngleToStartDigging; 
    public float maxAngleToEmptyScoop;  
    // zone not road
    public bool correctZone; 
    // can dup
    public bool canDig;
    // dep less terrain max
    public bool underGround; 
    // dep > garbage lvl
    public bool inGarbage; 
    public bool scoopOverTruck; 
    // if true then scoop open
    public bool scoopOpen;
    public bool isScoopClose = true;   

    // Settings -----------

    // angle from normal to start dig. Get it at editor
    public float minAngleToStartDigging = -65f;                                   
    // angle from normal to empty scoop. Get it at editor
    public float minAngleToEmptyScoop = -65f;
    // diameter for craters
    public float craterDiameter = 4;

    // Components
    private Transform scoopTransform;
    // Some material that you have in scoop now
    private GameObject inScoop;
    // Angle from normal
    private float angleFromNormal;
    // BoxColider for scoop
    private BoxCollider scoopCollider;

    public enum ScoopCargo {None, Ground}

    private void Awake()
    {
        scoopCollider = scoop.GetComponent<BoxCollider>();
    }

    private void Start()
    {
        correctZone = false;
        canDig = false;
        underGround = false;
        inGarbage = false;
        inScoop = null;        
        scoopTransform = scoop.transform;
        deformer = scoop.GetComponentInParent<Deformer>();
        CheckKey();
    }

    private void CheckKey()
    {
    }

    private void Update()
    {

        // Example: the right axis lying horizontal gives 90; pointing that way toward the
        // excavator gives −90.
        angleFromNormal = Vector3.Angle(Vector3.up, scoopTransform.right);            
        angleFromNormal = (Vector3.Dot(new Vector3(excavator.position.x - scoopTransform.position.x, 0,
            excavator.position.z - scoopTransform.position.z), scoopTransform.right) > 0) ? -angleFromNormal : angleFromNormal;    
        Dig(angleFromNormal);
        EmptyScoop(angleFromNormal);
        // Open at or below maxAngleToEmptyScoop + 20, e.g. −40 for a setting of −60; EmptyScoop
        // above sees the previous frame's value.
        if (angleFromNormal <= maxAngleToEmptyScoop + 20)
        {
            scoopOpen = true;
        }
        else
        {
            scoopOpen = false;
        }
    }

    public float GetAngleFromNormal()
    {
        return angleFromNormal;
    }

    private void Dig(float angleFromNormal)
    {
        canDig = true;
        // inScoop is set before the coroutine's first yield, so later frames see a full scoop and
        // each load digs only once.
        if (canDig && correctZone && inScoop == null && underGround)
            StartCoroutine(Digging());
    }

    private IEnumerator Digging()
    {
        inScoop = ground;
        inScoop.SetActive(true);
        deformer.ScoopDeform();

        // The two-second wait is the coroutine's last step; nothing runs after it.
        yield return new WaitForSeconds(2);
    }

    private void EmptyScoop(float angleFromNormal)
    {
        if (inScoop == null)
        {
            return;
        }
        // Dumps when the door was opened by the button, or when an Excavator tilts the scoop past
        // the open angle.
        if (!isScoopClose || (scoopOpen && excavator.gameObject.GetComponent<Vehicle>().carType == CarType.Excavator))
        {
            if (inScoop == ground)
            {
                // play animation
                if(groundEffect.isPlaying)
                    groundEffect.Stop();
                // Stopping first makes each dump restart the effect from the beginning.
                groundEffect.Play();
                if(scoopOverTruck)
                {
                    (MainController.instance.GetController<MissionController>().currentMission.currentTask as TaskFill).container.TurnOnNext();                    
                }
            }
            // Hiding and clearing the load lets Dig fill the scoop again.
            inScoop.SetActive(false);
            inScoop = null;
        }
    }

    /// <summary>
    /// Each press toggles the door, tweening it to 60° about local X when opening and back to zero
    /// when closing, in 0.2 s.
    /// </summary>
    public void OnOpenScoopDoorButton()
    {
        isScoopClose = !isScoopClose;
        if (isScoopClose == false)
        {
            scoopDoor.DOLocalRotate(new Vector3(60, 0, 0), 0.2f);
        }
        else
        {
            scoopDoor.DOLocalRotate(Vector3.zero, 0.2f);
        }
    }    
}
