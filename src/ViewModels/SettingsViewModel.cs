using CommunityToolkit.Mvvm.ComponentModel;

namespace RenlaRix.WPF.ViewModels
{
    /// <summary>
    /// ViewModel for <see cref="Views.SettingsView"/>
    /// </summary>
    public class SettingsViewModel : ObservableObject
    {
        /// <summary>
        /// ViewModel for <see cref="IdManagementSettingsView"/>
        /// </summary>
        public IdManagementViewModel IdManagementViewModel { get; }

        /// <summary>
        /// ViewModel for <see cref="OtherSettingsView"/>
        /// </summary>
        public OtherSettingsViewModel OtherSettingsViewModel { get; }

        /// <summary>
        /// ViewModel for <see cref="AboutPageView"/>
        /// </summary>
        public AboutPageViewModel AboutPageViewModel { get; }

        public SettingsViewModel()
        {
            IdManagementViewModel = new IdManagementViewModel();
            OtherSettingsViewModel = new OtherSettingsViewModel();
            AboutPageViewModel = new AboutPageViewModel();
        }
    }
}
