/*
 * Code-behind of the settings view; its constructor only loads the XAML markup.
 */
namespace RenlaRix.WPF.Views;

public partial class SettingsView
{
    public SettingsView()
    {
        InitializeComponent();
    }
}
