namespace Constraction;

/// <summary>
/// Base of a mission's tasks.
/// </summary>
[System.Serializable]
public class Task
{
}
