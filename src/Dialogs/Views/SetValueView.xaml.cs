using System.Windows.Controls;

namespace RenlaRix.WPF.Dialogs.Views;

public partial class SetValueView
{
    public SetValueView()
    {
        InitializeComponent();
    }

    private void ValueBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        // SetValueViewModel<T> is generic: its ValueChangedCommand is reached by name
        ((dynamic)DataContext)?.ValueChangedCommand.Execute(null);
    }
}
