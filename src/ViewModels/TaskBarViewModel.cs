/*
 * Supplies the task bar menu commands: showing the settings and measurement windows through App,
 * and closing the application after a confirmation. Closing builds a Yes/No warning dialog, shows
 * it modally and ends the application only if the user answers Yes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using RenlaRix.WPF.Dialogs.ViewModels;
using RenlaRix.WPF.Dialogs.Views;
using RenlaRix.WPF.Properties;
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.ViewModels
{
    public class TaskBarViewModel : ObservableObject
    {
        public ICommand ShowSettingsCommand { get; }
        public ICommand ShowMeasurementsCommand { get; }
        public ICommand CloseAppCommand { get; }

        public TaskBarViewModel()
        {
            ShowSettingsCommand = new RelayCommand(App.ShowSettingsWindow);
            ShowMeasurementsCommand = new RelayCommand(App.ShowMeasurementWindow);
            CloseAppCommand = new RelayCommand(ConfirmEnd);
        }

        private void ConfirmEnd()
        {
            var vm = new MessageDialogViewModel(ResourceUtils.AppResource("DialogWarning"), ResourceUtils.AppResource("DialogConfirmExit"), false)
            {
                DialogAction = MessageDialogAction.YesNo,
                NoActionIsVisible = true,
                DialogType = MessageDialogType.Warn
            };

            var dialog = new MessageDialogView
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                DataContext = vm
            };
            // Closes the window as soon as the view model reports a DialogResult change, which
            // lets ShowDialog return.
            vm.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
            {
                if (e.PropertyName == nameof(vm.DialogResult))
                {
                    dialog.Close();
                }
            };

            dialog.ShowDialog();
            // ShowDialog blocks until the window closes, so Result is read only after the dialog
            // is answered or dismissed; any answer other than Yes leaves the app running.
            if (vm.Result == MessageDialogResult.Yes)
            {
                App.EndApplication();
            }
        }
    }
}
