/*
 * Names four move directions: one step up or down, or to an end.
 */
namespace RenlaRix.WPF.Enums;

public enum MoveCommandDirections
{
    Up,
    Down,
    Top,
    Bottom
}
