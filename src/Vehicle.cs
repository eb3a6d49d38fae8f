using UnityEngine;

namespace Constraction;

/// <summary>
/// Tells which type of car its object is.
/// </summary>
public class Vehicle : MonoBehaviour
{
    public CarType carType;
}
