/*
 * Code-behind of the other settings view; its constructor only loads the markup.
 */
namespace RenlaRix.WPF.Views;

public partial class OtherSettingsView
{
    public OtherSettingsView()
    {
        InitializeComponent();
    }
}
