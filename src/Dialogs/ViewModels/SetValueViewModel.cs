/*
 * Generic input dialog for a value of type T; ValueChangedCommand re-checks the OK command
 * whenever the value changes.
 */
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.Dialogs.ViewModels;

public class SetValueViewModel<T> : DialogBase
{
    public SetValueViewModel(string title, string? text) : base(title)
    {
        // Without a prompt text, one is built from the type name of T.
        Text = string.IsNullOrEmpty(text) ?
            $"Zadejte hodnotu ({typeof(T).Name})"
            :
            text;

        Value = default!;

        ValueChangedCommand = new RelayCommand(InvalidateCommands);
    }

    public SetValueViewModel(string title, string? text, T value) : this(title, text)
    {
        Value = value;
        
        // Edit mode holds only when a value was given and its string form is not empty.
        IsEditMode = value is not null && string.IsNullOrEmpty(Value?.ToString()) == false;
    }

    public string Text { get; }

    public T Value { get; set; }

    public ICommand ValueChangedCommand { get; }

    public bool IsEditMode { get; }
}
