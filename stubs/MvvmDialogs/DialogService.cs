// Stand-in for the MvvmDialogs package, which is not served here: only the members RenlaRix calls.
// Shows a view model's dialog window modally, owned by the window of the owner view model.
using System.ComponentModel;
using System.Windows;
using MvvmDialogs.DialogTypeLocators;

namespace MvvmDialogs.DialogTypeLocators
{
    /// <summary>Finds the dialog window type of a view model.</summary>
    public interface IDialogTypeLocator
    {
        Type Locate(INotifyPropertyChanged viewModel);
    }
}

namespace MvvmDialogs
{
    /// <summary>A dialog's view model; the dialog closes when <see cref="DialogResult"/> changes.</summary>
    public interface IModalDialogViewModel : INotifyPropertyChanged
    {
        bool? DialogResult { get; }
    }

    public interface IDialogService
    {
        bool? ShowDialog(INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel);
    }

    public class DialogService(IDialogTypeLocator dialogTypeLocator) : IDialogService
    {
        public bool? ShowDialog(INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel)
        {
            var dialog = (Window)Activator.CreateInstance(dialogTypeLocator.Locate(viewModel));
            dialog.DataContext = viewModel;

            var windows = Application.Current.Windows.OfType<Window>().Where(w => w.IsVisible && w != dialog).ToList();
            dialog.Owner = windows.FirstOrDefault(w => w.DataContext == ownerViewModel) ?? windows.FirstOrDefault(w => w.IsActive);

            void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (e.PropertyName == nameof(IModalDialogViewModel.DialogResult))
                    dialog.Close();
            }

            viewModel.PropertyChanged += OnPropertyChanged;
            try
            {
                dialog.ShowDialog();
            }
            finally
            {
                viewModel.PropertyChanged -= OnPropertyChanged;
            }

            return viewModel.DialogResult;
        }
    }
}
