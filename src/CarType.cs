/*
 * Names the car types that GUIController matches against ScreenControl.type.
 */
namespace Constraction;

public enum CarType
{
    /// <summary>
    /// The first value, so default(CarType) selects it.
    /// </summary>
    Excavator,
    СoncretePump
}
