/*
 * Shows the loading screen, then reloads the scene named game to restart play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Constraction;

public class Restart : MonoBehaviour
{
    public void Click()
    {
        MainController.instance.GetController<GUIController>().showScreen<ScreenLoading>();
        SceneManager.LoadScene("game");
    }
}
