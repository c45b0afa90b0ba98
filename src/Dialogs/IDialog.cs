/*
 * Marks a view model as a modal dialog the dialog service shows.
 */
using MvvmDialogs;

namespace RenlaRix.WPF.Dialogs;

public interface IDialog : IModalDialogViewModel
{
}
