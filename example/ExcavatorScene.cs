/*
 * Builds the excavator's rig on the shared game scene. The scoop carries a collider and a
 * deformer. It also holds a hidden ground piece and a ground effect. The truck container's three
 * load pieces go to the container, and the container goes to the current mission's fill task. The
 * scoop controller receives the same ground, effect and excavator references through Set, so
 * Program can read the pieces that the controller changes.
 */
using Constraction;
using UnityEngine;

namespace Example;

/// <summary>
/// The excavator with its scoop 6 along x, upright and closed, and the truck 10 along x with its
/// container of three load pieces, the current mission's fill task.
/// </summary>
public class ExcavatorScene : GameScene
{
    public ScoopController scoop;
    public GameObject ground;
    public ParticleSystem groundEffect;
    public GameObject[] truckLoads = new GameObject[3];

    public ExcavatorScene() : base(CarType.Excavator)
    {
        Transform excavator = Part("Excavator", null, Vector3.zero);
        excavator.gameObject.AddComponent<Vehicle>().carType = CarType.Excavator;
        Transform scoopPart = Part("Scoop", excavator, new Vector3(6, 1, 0));
        scoopPart.gameObject.AddComponent<BoxCollider>();
        scoopPart.gameObject.AddComponent<Deformer>();
        ground = Part("Ground", scoopPart, Vector3.zero).gameObject;
        // Starts hidden; Program prints its activeSelf as the first of the scoop figures.
        ground.SetActive(false);
        groundEffect = Add<ParticleSystem>("GroundEffect", scoopPart);
        Container container = Add<Container>("TruckBody", null, new Vector3(10, 0, 0));
        for (int i = 0; i < truckLoads.Length; i++)
        {
            // Stacked 0.5 apart in the container: local heights 1, 1.5 and 2.
            truckLoads[i] = Part("Load" + (i + 1), container.transform, new Vector3(0, 1 + i * 0.5f, 0)).gameObject;
        }
        Set(container, "loads", truckLoads);
        missions.currentMission = new Mission { currentTask = new TaskFill { container = container } };
        scoop = scoopPart.gameObject.AddComponent<ScoopController>();
        scoop.scoopDoor = Part("ScoopDoor", scoopPart, new Vector3(0, 0, 1));
        scoop.maxAngleToEmptyScoop = -65;
        Set(scoop, "scoop", scoopPart.gameObject, "excavator", excavator, "ground", ground, "groundEffect", groundEffect);
    }
}
