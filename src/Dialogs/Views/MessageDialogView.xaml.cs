/*
 * Code-behind of the message dialog window; it only loads its markup.
 */
namespace RenlaRix.WPF.Dialogs.Views;

public partial class MessageDialogView
{
    public MessageDialogView()
    {
        InitializeComponent();
    }
}
