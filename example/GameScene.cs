/*
 * Builds the part that every car's scene shares: the controller hierarchy, a GUI whose control
 * screen is hidden and set to the car's type and work mode, the Play, Restart and debug buttons,
 * and a flat terrain. It also provides the helpers that the car scenes and Program use. A subclass
 * passes its CarType to the protected constructor and then adds its rig with Part, Add, Slider and
 * Set. Played builds a scene, steps one frame and clicks Play. Run advances time in fixed 0.02 s
 * frames, and TerrainHeight samples the height map.
 */
using System;
using Constraction;
using UnityEngine;
using UnityEngine.UI;

namespace Example;

/// <summary>
/// The game scene as scene loading builds it: the controllers, the loading screen showing, the
/// car's screen in work mode, the buttons and a flat terrain. Each car's scene adds its rig.
/// </summary>
public class GameScene
{
    public const float Frame = 0.02f;

    public MainController main;
    public GUIController gui;
    public MissionController missions;
    public ScreenLoading loading;
    public ScreenControl screen;
    public PlayButton play;
    public Restart restart;
    public TestStuff testStuff;
    public Terrain terrain;

    protected GameScene(CarType car)
    {
        // Runs before any object of this scene is made, so everything below is created after the
        // reset.
        EngineHost.Reset();
        main = Part("MainController", null, Vector3.zero).gameObject.AddComponent<MainController>();
        gui = Add<GUIController>("GUI", main.transform);
        missions = Add<MissionController>("Missions", main.transform);
        loading = Add<ScreenLoading>("ScreenLoading", gui.transform);
        screen = Add<ScreenControl>("ScreenControl", gui.transform);
        screen.gameObject.SetActive(false);
        screen.type = car;
        screen.ScreenMode = ScreenControl.DrivingMode.WORKMODE;
        // The loading screen counts as active without going through ShowScreen, so the first
        // ShowScreen call hides it.
        gui.activeScreen = loading;
        // currentCar must equal screen.type, because showScreenForCurrentCar opens the first
        // ScreenControl in screens whose type matches.
        Set(gui, "currentCar", car, "screens", new BaseScreen[] { loading, screen });
        play = Add<PlayButton>("PlayButton", gui.transform);
        restart = Add<Restart>("RestartButton", gui.transform);
        testStuff = Add<TestStuff>("TestStuff", gui.transform);
        terrain = Add<Terrain>("Terrain", null, new Vector3(-50, 0, -50));
        // Resolution 65 gives a 65 by 65 height map over 100 by 100 units, so neighbouring cells
        // lie 100 / 64 = 1.5625 apart.
        terrain.terrainData = new TerrainData { heightmapResolution = 65, size = new Vector3(100, 10, 100) };
        float[,] heights = new float[65, 65];
        for (int row = 0; row < 65; row++)
        {
            for (int column = 0; column < 65; column++)
            {
                // 0.5 of size.y 10 puts the ground at world height 5, leaving 5 units for Deformer
                // to lower before it reaches 0.
                heights[row, column] = 0.5f;
            }
        }
        terrain.terrainData.SetHeights(0, 0, heights);
    }

    public static void Run(float seconds)
    {
        // The frame count is seconds / 0.02, rounded: 2 s gives 100 steps, 0.1 s gives 5, and 0
        // gives none.
        for (int frame = 0; frame < Math.Round(seconds / Frame); frame++)
        {
            EngineHost.Step(Frame);
        }
    }

    // Starts a car as a player does: builds its scene, wakes it with a frame and clicks Play.
    public static T Played<T>() where T : GameScene, new()
    {
        T scene = new T();
        // Play is clicked only after this single frame.
        Run(Frame);
        scene.play.Click();
        return scene;
    }

    // The terrain's height at the height-map cell nearest to the position.
    public float TerrainHeight(Vector3 position)
    {
        TerrainData data = terrain.terrainData;
        // The position must lie over the terrain, or the column and row fall outside the map.
        int last = data.heightmapResolution - 1;
        Vector3 place = position - terrain.transform.position;
        // Example: with the terrain at (-50, 0, -50), the scoop at (6, 1, 0) gives place (56, 1,
        // 50), column round(0.56 * 64) = 36 and row 32; the stored 0.5 times 10 returns 5.
        int column = (int)Math.Round(place.x / data.size.x * last);
        int row = (int)Math.Round(place.z / data.size.z * last);
        return data.GetHeights(column, row, 1, 1)[0, 0] * data.size.y;
    }

    protected static Transform Part(string name, Transform parent, Vector3 localPosition)
    {
        Transform part = new GameObject(name).transform;
        part.SetParent(parent);
        part.localPosition = localPosition;
        return part;
    }

    protected static T Add<T>(string name, Transform parent, Vector3 localPosition = default) where T : Component, new()
    {
        return Part(name, parent, localPosition).gameObject.AddComponent<T>();
    }

    protected T Slider<T>(string name) where T : Scrollbar, new()
    {
        // Each slider sits on the control screen at 0.5, its middle, the value Program restores to
        // rest a control.
        T slider = Add<T>(name, screen.transform);
        slider.value = 0.5f;
        return slider;
    }

    protected static void Set(object target, params object[] namesAndValues)
    {
        // Expects an even count, with each name at an even index followed by its value.
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            EngineHost.Set(target, (string)namesAndValues[i], namesAndValues[i + 1]);
        }
    }
}
