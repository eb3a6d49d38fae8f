using Constraction;
using UnityEngine;
using UnityEngine.UI;

namespace Example;

/// <summary>
/// The concrete pump: the tower, three upright sections (each bends -45..45 to its parent), the
/// hose folded back at the boom's end, and a concrete form on layer 8 under all of it.
/// </summary>
public class PumpScene : GameScene
{
    public const int ConcreteLayer = 8;

    public PumpController controller;
    public Rigidbody body;
    public AudioSource hydraulicSound;
    public Transform tower;
    public ArmInput[] arms = new ArmInput[3];
    public Transform hose;
    public Transform hoseEnd;
    public GameObject concreteSpray;
    public PourCounter concreteForm;

    public PumpScene() : base(CarType.СoncretePump)
    {
        Transform root = Part("ConcretePump", null, Vector3.zero);
        body = root.gameObject.AddComponent<Rigidbody>();
        hydraulicSound = root.gameObject.AddComponent<AudioSource>();
        tower = Part("Tower", root, new Vector3(0, 2, 0));
        Transform parent = tower;
        for (int i = 0; i < arms.Length; i++)
        {
            Transform arm = Part("Section" + (i + 1), parent, new Vector3(0, i == 0 ? 1 : 5, 0));
            arms[i] = new ArmInput { arm = arm, parent = parent, input = Slider<Scrollbar>("SectionControls" + (i + 1)), xRotAxis = true, minAngle = -45, maxAngle = 45, speed = 30 };
            parent = arm;
        }
        hose = Part("ConcreteHose", parent, new Vector3(0, 5, 0));
        hose.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
        hoseEnd = Part("HoseEnd", hose, new Vector3(0, -4, 0));
        concreteSpray = Part("ConcreteSpray", hoseEnd, Vector3.zero).gameObject;
        concreteSpray.SetActive(false);
        concreteForm = Add<PourCounter>("ConcreteForm", null);
        concreteForm.gameObject.layer = ConcreteLayer;
        concreteForm.gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 1, 60);
        controller = root.gameObject.AddComponent<PumpController>();
        Set(controller, "tower", tower, "concreteSpray", concreteSpray, "concreteHose", hose, "hoseEnd", hoseEnd,
            "speedTower", 20f, "speedHose", 2f, "armsInputs", arms, "objectOnConcreteLayer", new LayerMask { value = 1 << ConcreteLayer },
            "hydraulicSound", hydraulicSound);
    }
}

/// <summary>
/// The host's probe on the concrete form: counts the messages that reach it.
/// </summary>
public class PourCounter : MonoBehaviour
{
    public int pours;
    public int checks;

    void Pour()
    {
        pours++;
    }

    void CheckCollider()
    {
        checks++;
    }
}
