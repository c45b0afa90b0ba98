/*
 * Code-behind of the ID management settings view; it only loads its markup.
 */
namespace RenlaRix.WPF.Views;

public partial class IdManagementSettingsView
{
    public IdManagementSettingsView()
    {
        InitializeComponent();
    }
}
