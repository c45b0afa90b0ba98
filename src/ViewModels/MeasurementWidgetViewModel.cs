/*
 * Backs the measurement widget window by connecting a SensorDataService to the shared ID list and
 * the UI synchronization context, and turning the service's events into bindable state.
 * RefreshStarted and RefreshEnded toggle Refreshing, and a refresh that ends without error
 * rebuilds MeasureViewModelList and stamps LastUpdateDate. Changes to the ID list are passed to
 * the service and followed by a refresh, and changes to the saved refresh interval are forwarded
 * to it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenlaRix.Core;
using RenlaRix.Core.Enums;
using RenlaRix.WPF.Dialogs;
using RenlaRix.WPF.Dialogs.ViewModels;
using RenlaRix.WPF.Properties;
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.ViewModels
{
    /// <summary>
    /// Represents a <see cref="ViewModel"/> for <see cref="Views.MeasurementWidgetWindow"/>.
    /// </summary>
    class MeasurementWidgetViewModel : ObservableObject
    {
        private SensorDataService sensorDataService;
        public static IdList IdList; //public - it is intended to be initialized only once during App start
        /// <summary>
        /// Captured from the thread that constructs the view model and handed to the service.
        /// </summary>
        private SynchronizationContext uiContext;

        private int refreshInterval = Settings.Default.RefreshInterval;
        public bool idListHasItems = true;
        private bool refreshing;
        private DateTime? lastUpdateDate;
        private List<SensorDataViewModel> measureViewModelList = new List<SensorDataViewModel>();

        public bool IdListHasItems
        {
            get => idListHasItems;
            private set { SetProperty(ref idListHasItems, value); }
        }
        public bool Refreshing
        {
            get => refreshing;
            private set { SetProperty(ref refreshing, value); }
        }
        public int RefreshInterval
        {
            get => refreshInterval;
            // Writes the value into the saved settings, whose PropertyChanged reaches
            // SettingsChanged and updates the service's interval.
            set { refreshInterval = value; Settings.Default.RefreshInterval = refreshInterval; OnPropertyChanged(nameof(RefreshInterval)); }
        }
        public DateTime? LastUpdateDate
        {
            get => lastUpdateDate; set
            {
                lastUpdateDate = value; OnPropertyChanged(nameof(LastUpdateDate));
            }
        }
        public List<SensorDataViewModel> MeasureViewModelList
        {
            get => measureViewModelList;
            // Replaced as a whole list on each successful refresh, so bindings see a new
            // reference; IdManagementViewModel moves items within whatever list is current.
            set => SetProperty(ref measureViewModelList, value, nameof(MeasureViewModelList));
        }

        public IAsyncRelayCommand AddMeasureCommand { get; }
        public IAsyncRelayCommand ForcedRefreshCommand { get; }

        public MeasurementWidgetViewModel()
        {
            uiContext = SynchronizationContext.Current;
            IdList = App.IdList;
            sensorDataService = new SensorDataService(App.HttpClient);
            sensorDataService.IdList = IdList.List;
            sensorDataService.SynchronizationContext = uiContext;
            sensorDataService.UpdateRefresh(RefreshInterval);
            sensorDataService.EventRaised += OnServiceEventRaised;
            IdList.ListChanged += OnIdListChanged;
            Settings.Default.PropertyChanged += SettingsChanged;

            ForcedRefreshCommand = new AsyncRelayCommand(ForcedRefreshAsync);
            AddMeasureCommand = new AsyncRelayCommand(AddMeasureDialog);

            // Starts the first fetch without awaiting it; ForcedRefreshAsync passes the same true
            // argument, while ID list changes and the add dialog pass false.
            sensorDataService.UpdateSensorList(true);
        }

        private void OnServiceEventRaised(object sender, ServiceEventArgs e)
        {
            switch (e.EventType)
            {
                case ServiceEventType.RemoveBadId:
                    // EventArgs must hold the ID as a boxed int for this cast to succeed; that ID
                    // is then removed from the shared list.
                    RemoveBadId(sender, (int)e.EventArgs);
                    break;

                case ServiceEventType.RefreshStarted:
                    Refreshing = true;
                    break;

                case ServiceEventType.RefreshEnded:
                    Refreshing = false;
                    // After a failed refresh the previous list and timestamp stay on screen.
                    bool hadError = (e.EventArgs as RefreshEndedEventArgs).HadError;
                    if (!hadError)
                    {
                        ReloadMeasureList();
                        LastUpdateDate = DateTime.Now;
                    }
                    break;

                default:
                    break;
            }
        }

        private void RemoveBadId(object sender, int id)
        {
            App.IdList.Remove(id);
        }

        private void OnIdListChanged(object sender, EventArgs e)
        {
            // The service is handed the current ID list first and then asked to refresh.
            sensorDataService.IdListChangedCallback(sender, IdList.List);
            sensorDataService.UpdateSensorList(false);
            // Recomputed on every list change, so removing the last ID switches the widget to its
            // empty state.
            IdListHasItems = IdList.List.Count > 0;
        }

        private void ReloadMeasureList()
        {
            // Builds a new SensorDataViewModel for each sensor every time, so no wrapper carries
            // over from the previous refresh.
            var list = sensorDataService.SensorList.Select(data => new SensorDataViewModel(data)).ToList();
            MeasureViewModelList = list;
        }

        private void SettingsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e is null) return;

            // Only the refresh interval is acted on; any other setting change is ignored.
            if (e.PropertyName == nameof(Settings.RefreshInterval))
            {
                sensorDataService.UpdateRefresh(Settings.Default.RefreshInterval);
            }
        }

        private async Task ForcedRefreshAsync()
        {
            await sensorDataService.UpdateSensorList(true);
        }

        private Task AddMeasureDialog()
        {
            // The callback given to the dialog asks the service to refresh with false, the same
            // argument used on ID list changes.
            return Dialogs.AddMeasureDialog.Run(this, IdList, async () => await sensorDataService.UpdateSensorList(false));
        }
    }
}
