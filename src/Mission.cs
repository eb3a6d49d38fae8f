namespace Constraction;

/// <summary>
/// A mission: the task being done now.
/// </summary>
[System.Serializable]
public class Mission
{
    public Task currentTask;
}
