/*
 * Manages the shared ID list shown in settings. It loads sensor data for those IDs into
 * SensorList, and its commands add, move, remove and clear entries, applying each change to
 * SensorList, to the widget window's view-model list and to the saved ID list at the same indexes.
 * Edits made here bump skipRefresh so the ID list events they cause are consumed without a reload,
 * while other changes to that list trigger one. All five commands are disabled while data is
 * loading, and selection or list changes make them re-query their predicates.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using RenlaRix.Core;
using RenlaRix.WPF.Dialogs;
using RenlaRix.WPF.Dialogs.ViewModels;
using RenlaRix.WPF.Enums;
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.ViewModels
{
    public class IdManagementViewModel : ObservableObject
    {
        public IAsyncRelayCommand AddMeasurementCommand { get; }
        public IAsyncRelayCommand UpdateCommand { get; }
        public IAsyncRelayCommand<MoveCommandDirections> MoveMeasurementCommand { get; }
        public IAsyncRelayCommand RemoveCommand { get; }
        public IAsyncRelayCommand RemoveAllCommand { get; }

        public IdList IdList { get; }
        public ObservableCollection<SensorData> SensorList { get; } = new ObservableCollection<SensorData>();

        private Task loadTask;
        /// <summary>
        /// Holds the selected SensorData items; GetSelectedIndexes casts each entry to SensorData.
        /// </summary>
        private IList selectedItems;
        private int selectedIndex;
        private bool dataIsLoading;

        public IList SelectedItems
        {
            get => selectedItems;
            set
            {
                // A plain assignment rather than SetProperty, so only the derived count is
                // announced and the commands re-evaluated; the move command needs at least one
                // selected item.
                selectedItems = value;
                OnPropertyChanged(nameof(SelectedItemsCount));
                InvalidateCommands();
            }
        }

        public int SelectedIndex
        {
            get => selectedIndex;
            set => SetProperty(ref selectedIndex, value);
        }

        /// <summary>
        /// Zero while no selection has been assigned, so the command predicates work before any
        /// selection exists.
        /// </summary>
        public int SelectedItemsCount => SelectedItems?.Count ?? 0;

        public bool DataIsLoading
        {
            get { return dataIsLoading; }
            private set
            {
                // Commands are re-queried only on an actual change of the flag.
                if (SetProperty(ref dataIsLoading, value))
                {
                    InvalidateCommands();
                }
            }
        }

        public IdManagementViewModel()
        {
            AddMeasurementCommand = new AsyncRelayCommand(AddMeasurement, () => !DataIsLoading);
            UpdateCommand = new AsyncRelayCommand(UpdateSensors, () => !DataIsLoading);
            MoveMeasurementCommand = new AsyncRelayCommand<MoveCommandDirections>(MoveMeasurement, d => !DataIsLoading && (SelectedItemsCount > 0));
            RemoveCommand = new AsyncRelayCommand(RemoveMeasurement, () => !DataIsLoading);
            // Clearing everything needs at least one entry; the CollectionChanged handler below
            // keeps this predicate current as SensorList changes.
            RemoveAllCommand = new AsyncRelayCommand(RemoveAllMeasurements, () => !DataIsLoading && SensorList.Count > 0);

            IdList = App.IdList;
            // Changes to the shared ID list reload the sensors, except the ones counted in
            // skipRefresh.
            App.IdList.ListChanged += OnListChanged;
            SensorList.CollectionChanged += (s, e) =>
            {
                InvalidateCommands();
            };
            // Starts the first load from the constructor; the task is stored because a constructor
            // cannot await it.
            loadTask = UpdateSensors();
        }

        /// <summary>
        /// Each edit made here adds 1 before touching the ID list, and the next ListChanged
        /// consumes it. E.g. removing three items raises the counter to 3, and the next three
        /// events bring it back to 0 without reloading.
        /// </summary>
        private int skipRefresh = 0; //Skip refreshes during internal change in Id list

        private void OnListChanged(object sender, EventArgs e)
        {
            if (skipRefresh > 0)
            {
                skipRefresh--;
                return;
            }
            UpdateCommand.Execute(this);
        }

        private async Task UpdateSensors()
        {
            try
            {
                // The static semaphore lets only one reload run at a time, so a second reload
                // waits instead of interleaving its Clear and AddRange with the first.
                await UpdateSensorsSemaphore.WaitAsync();
                DataIsLoading = true;
                SensorList.Clear();
                // Fetches sensor data for the IDs in IdList.List through the shared HttpClient.
                List<SensorData> list = await SensorDataService.GetSensorListServicelessAsync(App.HttpClient, IdList.List);
                SensorList.AddRange(list.ToList()); //ToList to separate instances
            }
            finally
            {
                UpdateSensorsSemaphore.Release();
                // Runs even when the fetch throws, so the commands become usable again.
                DataIsLoading = false;
            }
        }

        /// <summary>
        /// Semaphore allowing asynchronous procesing of <see cref="UpdateSensors"/> without any race condition
        /// </summary>
        static SemaphoreSlim UpdateSensorsSemaphore = new SemaphoreSlim(1);

        /// <summary>
        /// Raises CanExecuteChanged on all five commands so bound controls re-query their
        /// predicates.
        /// </summary>
        private void InvalidateCommands()
        {
            AddMeasurementCommand.NotifyCanExecuteChanged();
            UpdateCommand.NotifyCanExecuteChanged();
            MoveMeasurementCommand.NotifyCanExecuteChanged();
            RemoveCommand.NotifyCanExecuteChanged();
            RemoveAllCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Opens a dialog to add a new measurement to the id list.
        /// </summary>
        /// <returns></returns>
        private Task AddMeasurement()
        {
            return AddMeasureDialog.Run(this, IdList, null);
        }

        /// <summary>
        /// Gets collection of indexes of selected items from <see cref="SensorList"/>.
        /// </summary>
        /// <returns></returns>
        private List<int> GetSelectedIndexes()
        {
            // Maps each selected item to its position in SensorList; the order follows
            // SelectedItems, not the list.
            var indexes = new List<int>(SelectedItemsCount);
            if (SelectedItems != null)
            {
                foreach (var data in SelectedItems)
                {
                    indexes.Add(SensorList.IndexOf((SensorData)data));
                }
            }
            return indexes;
        }

        /// <summary>
        /// Converts quantity of indexes to items from current <see cref="SensorList"/>
        /// </summary>
        /// <param name="newSelectedIndexes"></param>
        /// <returns></returns>
        private IList IndexesToItems(List<int> newSelectedIndexes)
        {
            var items = new List<SensorData>();
            foreach (var item in newSelectedIndexes)
            {
                items.Add(SensorList[item]);
            }
            return items;
        }

        /// <summary>
        /// Moves the selected measurements in the given direction.
        /// </summary>
        private Task MoveMeasurement(MoveCommandDirections direction)
        {
            // sortingStart and sortingEnd are the next free slots at the top and bottom. Each item
            // sent to Top or Bottom takes one and narrows the range, so several selected items
            // stack next to each other instead of all landing on the same slot.
            int sortingStart = 0;
            int sortingEnd = SensorList.Count - 1;
            int sortingBlockSize = SelectedItemsCount;

            List<int> indexes;

            // With exactly one selected item, SelectedIndex is used directly instead of searching
            // SensorList for it.
            if (SelectedItemsCount != 1)
            {
                indexes = GetSelectedIndexes();
            }
            else
            {
                indexes = new List<int>();
                indexes.Add(SelectedIndex);
            }

            var newSelectedIndexes = new List<int>();
            switch (direction)
            {
                // Up and Top handle the smallest indexes first, and Down and Bottom the largest
                // first, so no item is moved past a selected item that has not been moved yet.
                case MoveCommandDirections.Top:
                case MoveCommandDirections.Up:
                    indexes = indexes.Order().ToList();
                    break;
                case MoveCommandDirections.Down:
                case MoveCommandDirections.Bottom:
                    indexes = indexes.OrderDescending().ToList();
                    break;
            }

            foreach (var oldIndex in indexes)
            {
                int newIndex = oldIndex;
                switch (direction)
                {
                    // Moves one step, but an item already at the edge of the free range is handled
                    // as Top. E.g. indexes 0 and 3 moved Up: 0 becomes -1, which is below
                    // sortingStart 0, so it is placed at 0 and sortingStart becomes 1; then 3
                    // moves to 2.
                    case MoveCommandDirections.Up:
                        newIndex--;
                        if (newIndex >= sortingStart)
                            break;
                        else
                            goto case MoveCommandDirections.Top;

                    case MoveCommandDirections.Down:
                        newIndex++;
                        if (newIndex <= sortingEnd)
                            break;
                        else
                            goto case MoveCommandDirections.Bottom;

                    case MoveCommandDirections.Top:
                        newIndex = sortingStart;
                        sortingStart++;
                        break;

                    // The mirror of Top. E.g. with 5 items, moving indexes 1 and 3 to Bottom
                    // handles 3 first and places it at 4, then moves 1 to 3.
                    case MoveCommandDirections.Bottom:
                        newIndex = sortingEnd;
                        sortingEnd--;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException(nameof(direction));
                }
                // Each move is applied at once, so the next index in the loop refers to the list
                // as already rearranged.
                MoveAndPersist(oldIndex, newIndex);
                newSelectedIndexes.Add(newIndex);
            }

            // For a single moved item the selection follows it to its new position.
            if (sortingBlockSize == 1)
            {
                SelectedIndex = newSelectedIndexes[0];
                return Task.CompletedTask;
            }
            else
            {
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Applies one move to three lists that must stay aligned by index: SensorList, the open
        /// widget window's view-model list and the shared ID list, which is then saved.
        /// </summary>
        private void MoveAndPersist(int oldIndex, int newIndex)
        {
            SensorList.Move(oldIndex, newIndex);

            // The widget step is skipped when no widget window exists or its DataContext is not a
            // MeasurementWidgetViewModel.
            if (App.MeasurementWidgetWindow is Window mww)
                if (mww.DataContext is MeasurementWidgetViewModel mwvm)
                    mwvm.MeasureViewModelList.Move(oldIndex, newIndex);

            // Incremented before Move, so the counter is already raised when the resulting event
            // reaches OnListChanged.
            skipRefresh++; //Id list will change placement of items - its refresh can be skipped
            App.IdList.Move(oldIndex, newIndex);
            App.IdList.Save();
        }

        private Task RemoveMeasurement()
        {
            // Does nothing when nothing is selected or the user does not answer Yes in the warning
            // dialog.
            if (SelectedItemsCount <= 0 || MessageDialogViewModel.ShowDialog(this, "Odstranit měřidla", "Opravdu si přejete odstranit vybraná měřidla?", MessageDialogAction.YesNo, MessageDialogType.Warn) != MessageDialogResult.Yes)
                return Task.CompletedTask;

            var indexes = GetSelectedIndexes();
            // Descending order keeps the remaining indexes valid: removing index 5 before index 2
            // leaves position 2 unchanged.
            foreach (var index in indexes.OrderDescending())
            {
                // The Id is read before RemoveAt, because afterwards that index holds a different
                // item.
                var idToRemove = SensorList[index].Id;
                skipRefresh++; //Id list will change during cyclus - (it could be reduced to once)
                SensorList.RemoveAt(index);
                App.IdList.Remove(idToRemove);
            }
            // Saved once after all removals rather than once per item.
            App.IdList.Save();
            return Task.CompletedTask;
        }

        private Task RemoveAllMeasurements()
        {
            // Guarded like RemoveMeasurement, but the target is the whole list rather than the
            // selection.
            if (SensorList.Count <= 0 || MessageDialogViewModel.ShowDialog(this, "Odstranit měřidla", "Opravdu si přejete odstranit všechna měřidla?", MessageDialogAction.YesNo, MessageDialogType.Warn) != MessageDialogResult.Yes)
                return Task.CompletedTask;

            SensorList.Clear();
            App.IdList.Clear();
            App.IdList.Save();
            return Task.CompletedTask;
        }
    }
}
