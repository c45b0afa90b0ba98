namespace RenlaRix.WPF.Enums;

/// <summary>
/// The screen corner of the measurement widget.
/// </summary>
public enum WindowPosition
{
    UpLeft,
    UpRight,
    DownLeft,
    DownRight
}
