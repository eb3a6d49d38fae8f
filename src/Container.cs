using UnityEngine;

namespace Constraction;

/// <summary>
/// The truck's container: its load pieces, hidden at the start, show one by one as the scoop
/// empties into it.
/// </summary>
public class Container : MonoBehaviour
{
    [SerializeField]
    private GameObject[] loads;
    private int shown;

    void Start()
    {
        foreach (GameObject load in loads)
        {
            load.SetActive(false);
        }
    }

    public void TurnOnNext()
    {
        if (shown < loads.Length)
        {
            loads[shown].SetActive(true);
            shown++;
        }
    }
}
