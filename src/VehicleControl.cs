using UnityEngine;

namespace Constraction;

/// <summary>
/// Base of the vehicles worked from a ScreenControl screen.
/// </summary>
public class VehicleControl : MonoBehaviour
{
}
