/*
 * Checks the screens: play opening the chosen car's screen, restart loading the game, and the
 * time-scale buttons. Parallel runs are off for the whole assembly, because the engine's objects,
 * axes and time scale are static and shared by all tests.
 */
using UnityEngine.SceneManagement;

// The tests share the engine's static scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

public class ScreenTests
{
    [Fact]
    public void Play_opens_the_chosen_cars_screen_and_hides_the_open_one()
    {
        PumpScene s = new PumpScene();
        // Set writes the gui's screens field, placing the loading screen and another ScreenControl
        // ahead of the car's screen, which play must pick.
        Set(s.gui, "screens", new BaseScreen[] { s.loading, new GameObject("Other").AddComponent<ScreenControl>(), s.screen });
        Run(Frame);
        s.play.Click();
        Assert.Same(s.screen, s.gui.activeScreen);
        Assert.Equal((true, false), (s.screen.gameObject.activeSelf, s.loading.gameObject.activeSelf));
    }

    [Fact]
    public void Restart_shows_the_loading_screen_and_loads_the_game()
    {
        PumpScene s = Played<PumpScene>();
        s.restart.Click();
        Assert.Equal((true, false), (s.loading.gameObject.activeSelf, s.screen.gameObject.activeSelf));
        Assert.Equal("game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Time_scale_buttons_set_the_speed_the_game_runs_at_and_a_release_build_hides_them()
    {
        PumpScene s = Played<PumpScene>();
        // Each button sets Time.timeScale at once. The last one, 4, makes one second of stick turn
        // the tower 80 degrees, four times the 20 seen at normal speed.
        foreach ((Action button, float scale) in new (Action, float)[]
            { (s.testStuff.TimeSet05, 0.5f), (s.testStuff.TimeSet1, 1), (s.testStuff.TimeSet2, 2), (s.testStuff.TimeSet4, 4) })
        {
            button();
            Assert.Equal(scale, Time.timeScale);
        }
        axes["ConcretePumpHorizontal"] = 1;
        Run(1);
        Assert.Equal(80, s.tower.eulerAngles.y, 1);
        Assert.True(s.testStuff.gameObject.activeSelf);
        // A new scene with debug builds off hides the test buttons once a frame is run.
        s = new PumpScene();
        Debug.isDebugBuild = false;
        Run(Frame);
        Assert.False(s.testStuff.gameObject.activeSelf);
    }
}
