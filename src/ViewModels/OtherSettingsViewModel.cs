/*
 * Exposes application settings to a settings view, reading and writing each property through
 * Settings.Default and using the property's own name as the settings key. Setters save the
 * settings and raise PropertyChanged only when the value differs. Two commands change the measure
 * window width by their command parameter. The decrement command is enabled only while the width
 * exceeds 220, so width changes make both commands re-query their availability.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using RenlaRix.WPF.Enums;
using RenlaRix.WPF.Properties;
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.ViewModels
{
    public class OtherSettingsViewModel : ObservableObject
    {
        /// <summary>
        /// Labels for each window position are looked up once, when the type is initialized, so
        /// later resource changes are not picked up.
        /// </summary>
        public static Dictionary<WindowPosition, string> WindowPositionDictionary = new Dictionary<WindowPosition, string>
        {
            { WindowPosition.UpLeft, ResourceUtils.AppResource("WindowPositionUpLeft") },
            { WindowPosition.UpRight, ResourceUtils.AppResource("WindowPositionUpRight") },
            { WindowPosition.DownLeft, ResourceUtils.AppResource("WindowPositionDownLeft") },
            { WindowPosition.DownRight, ResourceUtils.AppResource("WindowPositionDownRight") }
        };

        public int RefreshInterval
        {
            get => (int)SettingsGetProperty();
            set => SettingsSetProperty(value);
        }

        public double MeasureWindowOpacity
        {
            get => (double)SettingsGetProperty();
            set => SettingsSetProperty(value);
        }

        public WindowPosition MeasureWindowPosition
        {
            get => (WindowPosition)SettingsGetProperty();
            // The enum is stored as its int value; the getter unboxes the stored value back to
            // WindowPosition.
            set => SettingsSetProperty((int)value);
        }

        public int MeasureWindowWidth
        {
            get => (int)SettingsGetProperty();
            set
            {
                // Command availability is re-evaluated only on an actual change, because the
                // decrement limit depends on the width.
                if (SettingsSetProperty(value))
                    InvalidateCommands();
            }
        }

        public IAsyncRelayCommand<int> IncrementMeasureWindowWidthCommand { get; }
        public IAsyncRelayCommand<int> DecrementMeasureWindowWidthCommand { get; }

        public OtherSettingsViewModel()
        {
            IncrementMeasureWindowWidthCommand = new AsyncRelayCommand<int>(IncrementMeasureWindowWidth);
            // Both commands run the same method, which adds the parameter to the width; decrement
            // is allowed only above 220, e.g. enabled at 221 and disabled at 220.
            DecrementMeasureWindowWidthCommand = new AsyncRelayCommand<int>(IncrementMeasureWindowWidth, val => MeasureWindowWidth > 220);
        }

        private Task IncrementMeasureWindowWidth(int increment)
        {
            MeasureWindowWidth += increment;
            return Task.CompletedTask;
        }

        private object SettingsGetProperty([CallerMemberName] string settingsPropertyName = "")
        {
            return Settings.Default[settingsPropertyName];
        }

        /// <summary>
        /// Both caller-name parameters default to the calling property's name, so the settings key
        /// and the notified property match unless passed explicitly. Equals compares boxed values,
        /// so an unchanged value skips both saving and notification.
        /// </summary>
        private bool SettingsSetProperty(object value, [CallerMemberName] string settingsPropertyName = "", [CallerMemberName] string propertyName = "")
        {
            if (Equals(Settings.Default[settingsPropertyName], value))
                return false;

            Settings.Default[settingsPropertyName] = value;
            Settings.Default.Save();
            OnPropertyChanged(propertyName);
            return true;
        }

        private void InvalidateCommands()
        {
            IncrementMeasureWindowWidthCommand?.NotifyCanExecuteChanged();
            DecrementMeasureWindowWidthCommand?.NotifyCanExecuteChanged();
        }
    }
}
