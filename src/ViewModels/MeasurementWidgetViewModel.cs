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
    /// Represents a <see cref="ViewModel"/> for <see cref="MeasurementWidget"/>.
    /// </summary>
    class MeasurementWidgetViewModel : ObservableObject
    {
        private SensorDataService SensorDataService;
        public static IdList IdList; //public - it is intended to be initialized only once during App start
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
            set => SetProperty(ref measureViewModelList, value, nameof(MeasureViewModelList));
        }

        public IAsyncRelayCommand AddMeasureCommand { get; }
        public IAsyncRelayCommand ForcedRefreshCommand { get; }

        public MeasurementWidgetViewModel()
        {
            uiContext = SynchronizationContext.Current;
            IdList = App.IdList;
            SensorDataService = new SensorDataService(App.HttpClient);
            SensorDataService.IdList = IdList.List;
            SensorDataService.SynchronizationContext = uiContext;
            SensorDataService.UpdateRefresh(RefreshInterval);
            SensorDataService.EventRaised += OnServiceEventRaised;
            IdList.ListChanged += OnIdListChanged;
            Settings.Default.PropertyChanged += SettingsChanged;

            ForcedRefreshCommand = new AsyncRelayCommand(ForcedRefreshAsync);
            AddMeasureCommand = new AsyncRelayCommand(AddMeasureDialog);

            SensorDataService.UpdateSensorList(true);
        }

        private void OnServiceEventRaised(object sender, ServiceEventArgs e)
        {
            switch (e.EventType)
            {
                case ServiceEventType.RemoveBadId:
                    RemoveBadId(sender, (int)e.EventArgs);
                    break;

                case ServiceEventType.RefreshStarted:
                    Refreshing = true;
                    break;

                case ServiceEventType.RefreshEnded:
                    Refreshing = false;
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

        private void RemoveBadId(object sender, int e)
        {
            App.IdList.Remove(e);
        }

        private void OnIdListChanged(object sender, EventArgs e)
        {
            SensorDataService.IdListChangedCallback(sender, IdList.List);
            SensorDataService.UpdateSensorList(false);
            IdListHasItems = IdList.List.Count > 0;
        }

        private void ReloadMeasureList()
        {
            var list = new List<SensorData>(SensorDataService.SensorList).Select(data => new SensorDataViewModel(data)).ToList();
            MeasureViewModelList = list;
        }

        private void SettingsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e is null) return;

            if (e.PropertyName == nameof(Settings.RefreshInterval))
            {
                SensorDataService.UpdateRefresh(Settings.Default.RefreshInterval);
            }
        }

        private async Task ForcedRefreshAsync()
        {
            await SensorDataService.UpdateSensorList(true);
        }

        private Task AddMeasureDialog()
        {
            return Dialogs.AddMeasureDialog.Run(this, IdList, async () => await SensorDataService.UpdateSensorList(false));
        }
    }
}
