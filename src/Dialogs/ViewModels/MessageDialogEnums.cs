namespace RenlaRix.WPF.Dialogs.ViewModels;

public enum MessageDialogAction
{
    Yes,
    YesNo,
    YesNoCancel
}

public enum MessageDialogType
{
    Info,
    Warn,
    Question
}

/// <summary>
/// Unknown is value 0, so a default result means no button was pressed.
/// </summary>
public enum MessageDialogResult
{
    /// <summary>The dialog was closed without a button.</summary>
    Unknown,
    Yes,
    No,
    Cancel
}
