/*
 * Plays the car named on the command line through a fixed script and prints a before and after
 * reading for each step. Main maps the single argument to one of four routines. Each routine plays
 * its scene with Play, then sets axes, slider values, flags and pointer presses. It calls Work,
 * which reads the figures, runs an optional action, advances the given seconds with GameScene.Run
 * and prints both readings. Every routine ends with Restart, and V formats the readings.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using static UnityEngine.EngineHost;

namespace Example;

// The start: plays the named car, feeds its controls and prints what they move.
public static class Program
{
    public static int Main(string[] args)
    {
        // With no argument or more than one, the switch gets a value that matches no name and
        // yields null, just as an unknown name does.
        Action car = (args.Length == 1 ? args[0] : "") switch
        {
            "piledriver" => PileDriver,
            "pump" => Pump,
            "excavator" => Excavator,
            "slj900" => SLJ900,
            _ => null
        };
        if (car == null)
        {
            Console.WriteLine("Name one car: piledriver, pump, excavator or slj900");
            // Exit code 1 for a missing or unknown name, 0 after a run.
            return 1;
        }
        car();
        return 0;
    }

    static void PileDriver()
    {
        PileDriverScene s = Play<PileDriverScene>();
        // axes comes from EngineHost through the static using; 1 holds the axis fully to one side.
        axes["PileDriverMovingHorizontal"] = 1;
        s.tubeControls.value = 1;
        s.hookCraneControl.value = 0;
        Work("joystick, tube up, hook down 2 s: tower Y, tube, cable", () => V(s.tower.eulerAngles.y, s.tube.localPosition.y,
            s.trossAnchor.position.y - s.hook.position.y), 2);
        (axes["PileDriverMovingHorizontal"], s.tubeControls.value, s.hookCraneControl.value) = (0, 0.5f, 1);
        // Sends the same key the scene gave the controller as keyInCorrectZone.
        s.controller.gameObject.SendMessage("CorrectZoneHandler", PileDriverScene.ZoneKey);
        // Reads, in order: drill height, drill spin, button enabled, the button image's red,
        // terrain height under the drill, cable length and sound.
        Func<string> drill = () => V(s.drill.localPosition.y, s.drill.localEulerAngles.y, s.drillButton.enabled, s.drillButton.image.color.r,
            s.TerrainHeight(s.drill.position), s.trossAnchor.position.y - s.hook.position.y, s.hydraulicSound.isPlaying);
        s.drillControls.value = 0;
        Work("in the zone, drill down, hook up 3 s: drill, spin, button, red, terrain, cable, sound", drill, 3);
        s.drillControls.value = 1;
        Work("drill up 3 s", drill, 3);
        // The action sets the slider back to 0.5 after the first reading, so the change shown
        // covers 0.1 s, that is 5 frames, at rest.
        Work("at rest", drill, 0.1f, () => s.drillControls.value = 0.5f);
        s.screen.ScreenMode = Constraction.ScreenControl.DrivingMode.DRIVEMODE;
        // Gives the body a speed of 1 along z before the drive-mode step.
        s.body.velocity = new Vector3(0, 0, 1);
        (axes["Vertical"], axes["Horizontal"]) = (1, 0.5f);
        Work("drive mode, speed 1, joystick 1 s: tracks, kinematic",
            () => V(s.leftTrack.mainTextureOffset.y, s.rightTrack.mainTextureOffset.y, s.body.isKinematic), 1);
        Restart(s);
    }

    static void Pump()
    {
        PumpScene s = Play<PumpScene>();
        axes["ConcretePumpHorizontal"] = 1;
        s.arms[0].input.value = 1;
        s.arms[1].input.value = 0;
        GameObject section = s.arms[1].arm.gameObject;
        // The collision message for section 2 is sent after the first reading, so the two seconds
        // run with the contact already reported.
        Work("joystick, section 1 up, 2 down in contact 2 s: tower Y, angles, sound, kinematic",
            () => V(s.tower.eulerAngles.y, Angle(s.arms[0].arm), Angle(section.transform), s.hydraulicSound.isPlaying, s.body.isKinematic), 2,
            () => s.controller.gameObject.SendMessage("OnCollisionDetected", section));
        axes["ConcretePumpHorizontal"] = 0;
        // Ends the contact for the same section object that the previous step reported.
        Work("contact over 1 s: section 2", () => V(Angle(section.transform)), 1,
            () => s.controller.gameObject.SendMessage("OnCollisionFinished", section));
        Func<string> hose = () => V(s.hoseEnd.position.y, s.concreteSpray.activeSelf, s.concreteForm.pours, s.concreteForm.checks);
        // Combines both handlers into one delegate, so a single step clicks the hose button first
        // and then the concrete button.
        Action buttons = (Action)s.controller.OnHoseButtonClicked + s.controller.OnConcreteButtonClicked;
        Work("hose, concrete 3 s: hose end y, spray, Pour, CheckCollider", hose, 3, buttons);
        // A second press of both buttons, read from the state the first press left.
        Work("both again", hose, 3, buttons);
        Restart(s);
    }

    static void SLJ900()
    {
        SLJ900Scene s = Play<SLJ900Scene>();
        SLJ900Controller rig = s.controller;
        s.firstLegInput.value = 0;
        // Sets the slider's pressed flag, which stays on until OnPointerUp.
        s.firstLegInput.OnPointerDown(new PointerEventData());
        Work("first leg held down 1 s: X", () => V(Angle(rig.firstLeg)), 1);
        s.firstLegInput.OnPointerUp(new PointerEventData());
        Func<string> grounded = () => V(s.body.isKinematic, s.moveChassisInput.interactable, s.secondLegInput.interactable,
            s.bridgeLegInput.interactable, rig.changeControllButton.interactable, (bool)rig.legBase.parent);
        Work("legs touch: kinematic, chassis, leg, bridge sliders, camera button, leg base held", grounded, 0.1f,
            () => rig.isTouching[0] = rig.isTouching[1] = true);
        (s.moveChassisInput.value, s.bridgeLegInput.value) = (1, 0);
        s.moveChassisInput.OnPointerDown(new PointerEventData());
        s.bridgeLegInput.OnPointerDown(new PointerEventData());
        Work("chassis and bridge held 2 s: body z, leg base z, bridge y", () => V(rig.transform.position.z, rig.legBase.position.z,
            rig.bridge.position.y), 2);
        (s.moveChassisInput.value, s.bridgeLegInput.value) = (0.5f, 0.5f);
        Func<string> camera = () => V(s.mainCamera.transform.position.z, s.mainCamera.GetComponent<RCCCarCamera>().enabled,
            s.mainCamera.GetComponent<RCCCameraOrbit>().enabled, rig.bridgeCollider.enabled);
        // Runs ChangeCam, and the next line runs it again from the state this call leaves.
        Work("change camera: z, car, orbit cameras, bridge collider", camera, 0.1f, rig.ChangeCam);
        Work("change camera", camera, 0.1f, rig.ChangeCam);
        (s.body.velocity, s.carController.speed) = (new Vector3(0, 0, 3), 10);
        // Zero seconds: BrakesOn runs after the first reading and no frame is stepped before the
        // second.
        Work("brakes: brake input, speed, body speed", () => V(s.carController.brakeInput, s.carController.speed, s.body.velocity.magnitude), 0, rig.BrakesOn);
        // Clears only the first leg's flag; the second leg still touches.
        Work("first leg lifts off", grounded, 0.1f, () => rig.isTouching[0] = false);
        Restart(s);
    }

    static void Excavator()
    {
        ExcavatorScene s = Play<ExcavatorScene>();
        Func<string> scoop = () => V(s.ground.activeSelf, s.TerrainHeight(s.scoop.transform.position), s.groundEffect.isPlaying,
            s.truckLoads.Count(load => load.activeSelf), s.scoop.scoopDoor.localEulerAngles.x);
        // Stays on for all the excavator steps below.
        s.scoop.correctZone = true;
        // underGround is set after the first reading; the step runs 0.1 s, that is 5 frames.
        Work("under ground in zone: load, terrain, effect, truck loads, door X", scoop, 0.1f, () => s.scoop.underGround = true);
        (s.scoop.underGround, s.scoop.scoopOverTruck) = (false, true);
        // Tilts the scoop 150 degrees about z while it is over the truck.
        Work("over the truck, tipped", scoop, 0.1f, () => s.scoop.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 150)));
        (s.scoop.transform.localRotation, s.scoop.scoopOverTruck) = (Quaternion.identity, false);
        Work("upright, under the ground", scoop, 0.1f, () => s.scoop.underGround = true);
        s.scoop.underGround = false;
        // Two presses of the door button, each followed by 0.3 s, that is 15 frames, print the
        // door's X angle after each.
        Work("lifted, door button", scoop, 0.3f, s.scoop.OnOpenScoopDoorButton);
        Work("door button", scoop, 0.3f, s.scoop.OnOpenScoopDoorButton);
        Restart(s);
    }

    // Starts the car, then tries the debug panel's time scale x2.
    static T Play<T>() where T : GameScene, new()
    {
        T scene = GameScene.Played<T>();
        // Shows which screen is active and whether the loading screen's object is still active
        // after Play.
        Console.WriteLine($"Play: screen {V(scene.gui.activeScreen.GetType().Name)}, loading screen shown {scene.loading.gameObject.activeSelf}");
        // Runs for one frame, 0.02 s; TimeSet1 is called afterwards, before the scene is handed to
        // the car routine.
        Work("time scale x2: game seconds a frame", () => V(Time.deltaTime), GameScene.Frame, scene.testStuff.TimeSet2);
        scene.testStuff.TimeSet1();
        return scene;
    }

    static void Restart(GameScene scene)
    {
        // Zero seconds: the second reading follows the click with no frame stepped.
        Work("Restart: screen, scene", () => V(scene.gui.activeScreen.GetType().Name, SceneManager.GetActiveScene().name), 0, scene.restart.Click);
    }

    // Takes the figures, clicks if there is a click, runs the frames and prints the figures again.
    static void Work(string what, Func<string> figures, float seconds, Action click = null)
    {
        string before = figures();
        click?.Invoke();
        GameScene.Run(seconds);
        Console.WriteLine($"{what}: {before} -> {figures()}");
    }

    /// <summary>
    /// Floats print with two decimals, for example 2.5f as 2.50; other values use their own
    /// ToString, and the values are joined by a comma and a space.
    /// </summary>
    static string V(params object[] figures) => string.Join(", ", figures.Select(figure => figure is float value ? value.ToString("0.00") : figure));

    // The local X angle from -180 to 180.
    static float Angle(Transform part) => (part.localEulerAngles.x + 180) % 360 - 180;
}
