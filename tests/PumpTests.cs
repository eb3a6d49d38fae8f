/*
 * Checks the concrete pump: tower turning by screen, section limits and blocking by contact, the
 * hose, pouring by layer, and freezing and sound in work mode. The first test builds a PumpScene
 * itself and clicks play, to show that the tower turns only once the pump's screen is open. The
 * other tests start from Played<PumpScene>().
 */
namespace Tests;

public class PumpTests
{
    [Fact]
    public void Tower_turns_on_a_concrete_pump_screen_only()
    {
        // Before play the tower stays at 0 under full stick. After play one second turns it 20
        // degrees. Switching the screen's type to Excavator stops both the turning and the sound.
        PumpScene s = new PumpScene();
        axes["ConcretePumpHorizontal"] = 1;
        Run(1);
        Assert.Equal((0, false), (Math.Round(s.tower.eulerAngles.y), s.body.isKinematic));
        s.play.Click();
        Run(1);
        Assert.Equal((20, true), (Math.Round(s.tower.eulerAngles.y), s.hydraulicSound.isPlaying));
        s.screen.type = CarType.Excavator;
        Run(1);
        Assert.Equal((20, false, false), (Math.Round(s.tower.eulerAngles.y), s.body.isKinematic, s.hydraulicSound.isPlaying));
    }

    [Fact]
    public void Section_bends_within_its_angles_and_a_contact_blocks_the_way_pushed()
    {
        PumpScene s = Played<PumpScene>();
        ArmInput section = s.arms[1];
        section.input.value = 1;
        // Two seconds at 1 stop the second section at 45, its upper limit.
        Run(2);
        Assert.Equal(45, Angle(section.arm));
        // The section moves 30 degrees per second, so half a second down from 45 gives 30. With
        // the contact on, the following second up leaves it there.
        s.controller.gameObject.SendMessage("OnCollisionDetected", section.arm.gameObject);
        section.input.value = 0;
        Run(0.5f);
        section.input.value = 1;
        Run(1);
        Assert.Equal(30, Angle(section.arm));
        // After the contact ends, three seconds down would reach -60, but the section stops at
        // -45.
        s.controller.gameObject.SendMessage("OnCollisionFinished", section.arm.gameObject);
        section.input.value = 0;
        Run(3);
        Assert.Equal(-45, Angle(section.arm));
    }

    [Fact]
    public void Hose_button_lowers_the_hose_and_lifts_it_back()
    {
        PumpScene s = Played<PumpScene>();
        // Each click toggles the hose: after 3 seconds its end is 4 below the hose, and after 3
        // more it is level again.
        s.controller.OnHoseButtonClicked();
        Run(3);
        Assert.Equal(s.hose.position.y - 4, s.hoseEnd.position.y, 1);
        s.controller.OnHoseButtonClicked();
        Run(3);
        Assert.Equal(s.hose.position.y, s.hoseEnd.position.y, 1);
    }

    [Fact]
    public void Concrete_button_sprays_and_pours_on_the_concrete_layer_while_the_hose_is_down()
    {
        PumpScene s = Played<PumpScene>();
        // The spray starts at once, but nothing pours until the hose is down. One second then
        // gives 50 pours and 50 checks.
        s.controller.OnConcreteButtonClicked();
        Run(1);
        Assert.Equal((true, 0), (s.concreteSpray.activeSelf, s.concreteForm.pours));
        s.controller.OnHoseButtonClicked();
        Run(1);
        Assert.Equal((50, 50), (s.concreteForm.pours, s.concreteForm.checks));
        // A second on layer 0, then a second with the spray switched off, leave the pours at 50.
        s.concreteForm.gameObject.layer = 0;
        Run(1);
        s.concreteForm.gameObject.layer = PumpScene.ConcreteLayer;
        s.controller.OnConcreteButtonClicked();
        Run(1);
        Assert.Equal((false, 50), (s.concreteSpray.activeSelf, s.concreteForm.pours));
    }

    [Fact]
    public void Work_mode_freezes_a_slow_pump_and_sounds_while_a_section_moves()
    {
        PumpScene s = Played<PumpScene>();
        // Drive mode leaves the body free. In work mode an input of 1 freezes it and starts the
        // sound, and an input of 0.5 silences it.
        s.screen.ScreenMode = ScreenControl.DrivingMode.DRIVEMODE;
        Run(Frame);
        Assert.False(s.body.isKinematic);
        s.screen.ScreenMode = ScreenControl.DrivingMode.WORKMODE;
        s.arms[0].input.value = 1;
        Run(Frame);
        Assert.Equal((true, true), (s.body.isKinematic, s.hydraulicSound.isPlaying));
        s.arms[0].input.value = 0.5f;
        Run(Frame);
        Assert.False(s.hydraulicSound.isPlaying);
    }

    // The section's angle to its parent, from -180 to 180, to the nearest degree.
    static double Angle(Transform section) => Math.Round((section.localEulerAngles.x + 180) % 360 - 180);
}
