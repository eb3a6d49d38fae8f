/*
 * Checks the excavator scoop: filling under ground in the zone, digging craters in the terrain,
 * emptying when tipped or through its door, and loading the truck. The active state of the ground
 * object shows whether the scoop holds a load. Fill and Tip set the scoop's flags or its roll and
 * then run the engine.
 */
using System.Linq;

namespace Tests;

public class ScoopTests
{
    readonly ExcavatorScene s = Played<ExcavatorScene>();

    [Fact]
    public void Empty_scoop_under_the_ground_in_the_zone_fills_and_digs_a_crater()
    {
        // Under ground but outside the zone, nothing fills. In the zone, one second fills the
        // scoop and digs the point below it down to 4, while a point 3 to the side stays at 5.
        s.scoop.underGround = true;
        Run(Frame);
        Assert.False(s.ground.activeSelf);
        s.scoop.correctZone = true;
        Run(1);
        Assert.True(s.ground.activeSelf);
        Assert.Equal((4, 5), (Height(Vector3.zero), Height(new Vector3(3, 0, 0))));
        s.scoop.underGround = false;
        // Emptying and filling again digs a second time, taking the centre to 3.
        Tip(150);
        Tip(0);
        Fill();
        Assert.Equal((true, 3), (s.ground.activeSelf, Height(Vector3.zero)));
    }

    [Fact]
    public void Tipped_scoop_empties_an_excavator_and_over_the_truck_fills_the_container()
    {
        Fill();
        // Tipped to 150 away from the truck, the load drops on the ground and plays the effect.
        // Over the truck, each load shows one more piece, up to three, and the fourth load changes
        // nothing.
        Tip(150);
        Assert.Equal((false, true, 0), (s.ground.activeSelf, s.groundEffect.isPlaying, s.truckLoads.Count(load => load.activeSelf)));
        s.scoop.scoopOverTruck = true;
        for (int load = 1; load <= 4; load++)
        {
            Tip(0);
            Fill();
            Tip(150);
            Assert.Equal(new[] { true, load > 1, load > 2 }, s.truckLoads.Select(piece => piece.activeSelf));
        }
        // With the car type set to СoncretePump, tipping keeps the load in the scoop.
        s.scoop.transform.parent.GetComponent<Vehicle>().carType = CarType.СoncretePump;
        Tip(0);
        Fill();
        Tip(150);
        Assert.True(s.ground.activeSelf);
    }

    [Fact]
    public void Door_button_opens_the_door_to_60_which_empties_the_scoop_and_closes_it_again()
    {
        Fill();
        // The door opens at 300 degrees per second: 30 after 0.1 s, then it stops at 60 by 0.3 s
        // with the scoop empty. A second press closes it within 0.3 s.
        s.scoop.OnOpenScoopDoorButton();
        Run(0.1f);
        Assert.Equal(30, s.scoop.scoopDoor.localEulerAngles.x, 1);
        Run(0.2f);
        Assert.Equal((60, false), (Math.Round(s.scoop.scoopDoor.localEulerAngles.x, 1), s.ground.activeSelf));
        s.scoop.OnOpenScoopDoorButton();
        Run(0.3f);
        Assert.Equal(0, s.scoop.scoopDoor.localEulerAngles.x, 1);
    }

    [Fact]
    public void Craters_stop_at_height_0_and_none_is_dug_outside_the_terrain()
    {
        Deformer deformer = s.scoop.GetComponent<Deformer>();
        // Each dig takes 1 off, so eight digs from 5 stop at 0 rather than going below it.
        for (int i = 0; i < 8; i++)
        {
            deformer.ScoopDeform();
        }
        Assert.Equal(0, Height(Vector3.zero));
        // At x 51 the scoop is off the terrain, and a dig leaves the point at x 50 at 5.
        s.scoop.transform.position = new Vector3(51, 1, 0);
        deformer.ScoopDeform();
        Assert.Equal(5, Height(new Vector3(-1, 0, 0)));
    }

    // The terrain's height at the offset from the scoop, to 0.01.
    double Height(Vector3 offset) => Math.Round(s.TerrainHeight(s.scoop.transform.position + offset), 2);

    void Fill()
    {
        // Both flags are set for one frame to load the scoop. underGround is then cleared, so that
        // later runs no longer see it under ground.
        s.scoop.correctZone = true;
        s.scoop.underGround = true;
        Run(Frame);
        s.scoop.underGround = false;
    }

    void Tip(float angle)
    {
        // Rolls the scoop about Z and gives it 0.1 s to react: 150 tips it out and 0 sets it
        // upright.
        s.scoop.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
        Run(0.1f);
    }
}
