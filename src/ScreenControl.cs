namespace Constraction;

/// <summary>
/// The screen that works a car: its type, and whether it drives or works.
/// </summary>
public class ScreenControl : BaseScreen
{
    public enum DrivingMode { DRIVEMODE, WORKMODE }

    public CarType type;
    public DrivingMode ScreenMode;
}
