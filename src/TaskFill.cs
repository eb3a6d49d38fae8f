namespace Constraction;

/// <summary>
/// The task of filling a container with ground.
/// </summary>
[System.Serializable]
public class TaskFill : Task
{
    public Container container;
}
