using System.Windows.Controls;
using H.NotifyIcon;
using RenlaRix.WPF.Properties;

namespace RenlaRix.WPF
{
    /// <summary>
    /// Interaction logic for Taskbar.xaml
    /// </summary>
    public partial class Taskbar : TaskbarIcon
    {
        public Taskbar()
        {
            InitializeComponent();
        }
    }
}
