namespace Constraction;

/// <summary>
/// The screen that covers a scene load.
/// </summary>
public class ScreenLoading : BaseScreen
{
}
