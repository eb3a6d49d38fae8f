// Stand-in for the Unity engine's scene management (UnityEngine.SceneManagement): loading a
// scene makes it the active one by name; it builds nothing, as no scene is written here.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    internal static Scene active;

    public static void LoadScene(string sceneName) => active = new Scene { name = sceneName };

    public static Scene GetActiveScene() => active;
}
