/*
 * Checks the pile driver's controls on a scene from Played<PileDriverScene>(). Each test sets
 * sliders or joystick axes, runs the engine for some seconds, and asserts positions, angles,
 * terrain heights, button states and sound. xUnit makes a new instance of the class for each test,
 * so the field initializer builds a fresh scene every time. The expected numbers are rate times
 * run time, held at the limits: the drill rises 5 in one second, from 143 to 148, and then stops
 * at 150.
 */
namespace Tests;

public class PileDriverTests
{
    readonly PileDriverScene s = Played<PileDriverScene>();

    [Fact]
    public void Tower_turns_with_the_joystick_unless_the_drill_is_under_the_terrain()
    {
        // Full stick for one second must give 30 degrees of yaw, a rate of 30 degrees per second.
        axes["PileDriverMovingHorizontal"] = 1;
        Run(1);
        Assert.Equal(30, s.tower.eulerAngles.y, 1);
        // The drill goes down for 1.2 seconds with the stick released. After that, a further
        // second of full stick must leave the tower at 30.
        s.drillControls.value = 0;
        axes.Clear();
        Run(1.2f);
        axes["PileDriverMovingHorizontal"] = 1;
        Run(1);
        Assert.Equal(30, s.tower.eulerAngles.y, 1);
    }

    [Fact]
    public void Drill_slider_lowers_and_raises_the_spinning_drill_within_its_limits_and_switches_its_button_at_145()
    {
        s.drillControls.value = 0;
        Run(1.4f);
        // After 1.4 seconds at 0 the drill stands at 143 with a spin of 234. One second at 1
        // brings it to 148 and 324, so each second adds 5 of height and 90 degrees of spin.
        Assert.Equal((143, 234), (Round(s.drill.localPosition.y), Round(s.drill.localEulerAngles.y)));
        Assert.Equal((false, Color.gray), (s.drillButton.enabled, s.drillButton.image.color));
        s.drillControls.value = 1;
        Run(1);
        Assert.Equal((148, 324), (Round(s.drill.localPosition.y), Round(s.drill.localEulerAngles.y)));
        Assert.Equal((true, Color.white), (s.drillButton.enabled, s.drillButton.image.color));
        // One more second reaches only 150, the drill's upper limit.
        Run(1);
        Assert.Equal(150, Round(s.drill.localPosition.y));
        // Five seconds of raising the tube let the drill go up to 165. Ten seconds down then stop
        // it at 130.
        s.tubeControls.value = 1;
        Run(5);
        Assert.Equal(165, Round(s.drill.localPosition.y));
        s.drillControls.value = 0;
        Run(10);
        Assert.Equal(130, Round(s.drill.localPosition.y));
    }

    [Fact]
    public void Drill_lowers_the_terrain_only_going_down_in_the_correct_zone()
    {
        // SendMessage calls CorrectZoneHandler on every behaviour of the controller's object. A
        // name other than PileDriverScene.ZoneKey leaves the terrain at 5.
        s.controller.gameObject.SendMessage("CorrectZoneHandler", "OtherZone");
        s.drillControls.value = 0;
        Run(1);
        Assert.Equal(5, Round(s.TerrainHeight(s.drill.position)));
        // With the key, one more second going down and then one going up lowers the terrain under
        // the drill to 4.
        s.controller.gameObject.SendMessage("CorrectZoneHandler", PileDriverScene.ZoneKey);
        Run(1);
        s.drillControls.value = 1;
        Run(1);
        Assert.Equal(4, Round(s.TerrainHeight(s.drill.position)));
    }

    [Fact]
    public void Hook_slider_pays_the_cable_out_to_its_length_and_reels_it_in_to_7()
    {
        // Three seconds at 0 pay the cable out until the hook is 12 from the anchor. Three seconds
        // at 1 reel it back in to 7.
        s.hookCraneControl.value = 0;
        Run(3);
        Assert.Equal(12, Round(Vector3.Distance(s.hook.position, s.trossAnchor.position)));
        s.hookCraneControl.value = 1;
        Run(3);
        Assert.Equal(7, Round(Vector3.Distance(s.hook.position, s.trossAnchor.position)));
    }

    [Fact]
    public void Tube_slider_moves_the_tube_up_to_its_maximum_and_down_to_the_drill_or_its_minimum()
    {
        // Five seconds up stop the tube at 180, and five down stop it at 160. It reaches 150 only
        // after the drill goes down as well.
        s.tubeControls.value = 1;
        Run(5);
        Assert.Equal(180, Round(s.tube.localPosition.y));
        s.tubeControls.value = 0;
        Run(5);
        Assert.Equal(160, Round(s.tube.localPosition.y));
        s.drillControls.value = 0;
        Run(5);
        Assert.Equal(150, Round(s.tube.localPosition.y));
    }

    [Fact]
    public void Drive_mode_stops_the_work_and_scrolls_the_tracks()
    {
        // The sound is started first, so the assert can show that drive mode stops it.
        s.hydraulicSound.Play();
        s.screen.ScreenMode = ScreenControl.DrivingMode.DRIVEMODE;
        s.body.velocity = new Vector3(0, 0, 1);
        s.drillControls.value = 0;
        axes["Vertical"] = 1;
        axes["Horizontal"] = 0.5f;
        Run(1);
        // The drill stays at 150 although its slider is at 0. Vertical 1 with Horizontal 0.5
        // scrolls the left track to -2.5 and the right one to 0.5.
        Assert.Equal((150, false, false), (s.drill.localPosition.y, s.body.isKinematic, s.hydraulicSound.isPlaying));
        Assert.Equal((-2.5, 0.5), (Round(s.leftTrack.mainTextureOffset.y), Round(s.rightTrack.mainTextureOffset.y)));
    }

    [Fact]
    public void Work_mode_freezes_a_slow_body_and_sounds_while_anything_moves()
    {
        // A body moving at 0.2 becomes kinematic within one frame, and the sound plays while the
        // hook slider is at 0. Setting the slider to 0.5 stops the sound.
        s.body.isKinematic = false;
        s.body.velocity = new Vector3(0, 0, 0.2f);
        s.hookCraneControl.value = 0;
        Run(Frame);
        Assert.Equal((true, true), (s.body.isKinematic, s.hydraulicSound.isPlaying));
        s.hookCraneControl.value = 0.5f;
        Run(Frame);
        Assert.False(s.hydraulicSound.isPlaying);
    }

    /// <summary>
    /// Rounding to one decimal keeps float drift from failing the equality asserts.
    /// </summary>
    static double Round(float value) => System.Math.Round(value, 1);
}
