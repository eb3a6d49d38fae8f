using UnityEngine;

namespace Constraction;

/// <summary>
/// Holds the mission being played.
/// </summary>
public class MissionController : MonoBehaviour
{
    public Mission currentMission;
}
