/*
 * Code-behind of the about page; its constructor only loads the XAML markup.
 */
namespace RenlaRix.WPF.Views;

public partial class AboutPageView
{
    public AboutPageView()
    {
        InitializeComponent();
    }
}
