/*
 * Button handler that asks the GUI controller to show the screen for the current car.
 */
using UnityEngine;
using Constraction;

public class PlayButton : MonoBehaviour
{
    public void Click()
    {
        MainController.instance.GetController<GUIController>().showScreenForCurrentCar();
    }
}
