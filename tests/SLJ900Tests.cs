/*
 * Checks the SLJ900 rig: legs turned while a slider is held, grounding that freezes the body and
 * unlocks sliders, chassis travel, the bridge, the camera switch and the brakes. Sliders are
 * driven as a touch would drive them, with OnPointerDown and OnPointerUp around a value. The tests
 * write the rig's isTouching flags directly.
 */
using UnityEngine.EventSystems;

namespace Tests;

public class SLJ900Tests
{
    readonly SLJ900Scene s = Played<SLJ900Scene>();
    SLJ900Controller rig => s.controller;

    [Fact]
    public void Leg_turns_while_its_slider_is_held_and_stays_within_the_clamp()
    {
        // Held at 0 for a second, the leg's rotation x lands between -0.5 and -0.3. Released, it
        // holds still. Held ten more seconds, it stops at the clamp, -0.7.
        s.firstLegInput.value = 0;
        s.firstLegInput.OnPointerDown(new PointerEventData());
        Run(1);
        float turned = rig.firstLeg.localRotation.x;
        Assert.InRange(turned, -0.5f, -0.3f);
        s.firstLegInput.OnPointerUp(new PointerEventData());
        Run(1);
        Assert.Equal(turned, rig.firstLeg.localRotation.x);
        s.firstLegInput.OnPointerDown(new PointerEventData());
        Run(10);
        Assert.Equal(-0.7f, rig.firstLeg.localRotation.x, 2);
    }

    [Fact]
    public void Grounded_first_leg_freezes_the_body_and_unlocks_the_sliders_until_it_lifts_off()
    {
        // Grounding the first leg freezes the body and turns on the chassis and second-leg
        // sliders, while the bridge slider and change button stay off. It also leaves legBase with
        // no parent.
        rig.isTouching[0] = true;
        Run(Frame);
        Assert.Equal((true, true, true, false, false, null), (s.body.isKinematic, s.moveChassisInput.interactable,
            s.secondLegInput.interactable, s.bridgeLegInput.interactable, rig.changeControllButton.interactable, rig.legBase.parent));
        rig.isTouching[1] = true;
        Run(Frame);
        Assert.True(s.bridgeLegInput.interactable);
        // Lifting the first leg reverses all of this and puts legBase back under the rig.
        rig.isTouching[0] = false;
        Run(Frame);
        Assert.Equal((false, false, false, false, true, rig.transform), (s.body.isKinematic, s.moveChassisInput.interactable,
            s.secondLegInput.interactable, s.bridgeLegInput.interactable, rig.changeControllButton.interactable, rig.legBase.parent));
    }

    [Fact]
    public void Chassis_slider_moves_the_body_forward_within_9_of_the_leg_base_which_stays()
    {
        rig.isTouching[0] = true;
        // Two seconds at 1 bring the rig to z 2 while legBase sits at 4. Twenty more seconds stop
        // it just under 13, which is 9 past legBase. One second at 0 takes it back by 1.
        s.moveChassisInput.value = 1;
        s.moveChassisInput.OnPointerDown(new PointerEventData());
        Run(2);
        Assert.Equal((2, 4), (Math.Round(rig.transform.position.z, 2), Math.Round(rig.legBase.position.z, 2)));
        Run(20);
        Assert.InRange(rig.transform.position.z, 12.9f, 13);
        s.moveChassisInput.value = 0;
        Run(1);
        Assert.InRange(rig.transform.position.z, 11.9f, 12);
    }

    [Fact]
    public void Bridge_slider_held_at_0_lowers_the_bridge()
    {
        s.bridgeLegInput.value = 0;
        s.bridgeLegInput.OnPointerDown(new PointerEventData());
        Run(1);
        // Held at 0 for a second and then at 0.2 for a second, the bridge ends at y 2.
        s.bridgeLegInput.value = 0.2f;
        Run(1);
        Assert.Equal(2, rig.bridge.position.y, 2);
    }

    [Fact]
    public void Change_camera_moves_to_the_bridge_view_and_back_to_the_car_camera()
    {
        rig.isTouching[0] = true;
        // ChangeCam moves the camera to the bridge view, turns off both RCC camera scripts and
        // enables bridgeCollider. A second call turns the car camera back on without running a
        // frame.
        rig.ChangeCam();
        Run(Frame);
        Assert.Equal(rig.bridgeCamTransform.localPosition, s.mainCamera.transform.localPosition);
        Assert.Equal((false, false, true), (s.mainCamera.GetComponent<RCCCarCamera>().enabled,
            s.mainCamera.GetComponent<RCCCameraOrbit>().enabled, rig.bridgeCollider.enabled));
        rig.ChangeCam();
        Assert.True(s.mainCamera.GetComponent<RCCCarCamera>().enabled);
    }

    [Fact]
    public void Brakes_stop_the_body_and_the_car()
    {
        s.body.velocity = new Vector3(0, 0, 3);
        s.carController.speed = 10;
        // BrakesOn acts at once, with no frame run: full brake input, zero speed and zero
        // velocity.
        rig.BrakesOn();
        Assert.Equal((1, 0, 0), (s.carController.brakeInput, s.carController.speed, s.body.velocity.magnitude));
    }
}
