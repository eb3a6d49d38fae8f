using System.Linq;
using UnityEngine;

namespace Constraction;

/// <summary>
/// Shows one of its screens at a time; the chosen car decides which ScreenControl the play
/// button opens.
/// </summary>
public class GUIController : MonoBehaviour
{
    [SerializeField]
    private CarType currentCar;
    [SerializeField]
    private BaseScreen[] screens;

    public BaseScreen activeScreen;

    public void showScreen<T>() where T : BaseScreen
    {
        ShowScreen(screens.OfType<T>().First());
    }

    public bool isActiveScreen<T>() where T : BaseScreen
    {
        return activeScreen is T;
    }

    public void showScreenForCurrentCar()
    {
        ShowScreen(screens.OfType<ScreenControl>().First(screen => screen.type == currentCar));
    }

    void ShowScreen(BaseScreen screen)
    {
        if (activeScreen)
        {
            activeScreen.gameObject.SetActive(false);
        }
        activeScreen = screen;
        screen.gameObject.SetActive(true);
    }
}
