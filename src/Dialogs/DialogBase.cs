/*
 * Base view model for dialogs that exposes OK and Cancel commands and records the outcome in
 * DialogResult, true for OK and false for Cancel. The OK command is gated by CanConfirm;
 * subclasses override it and call InvalidateCommands when their input changes so the button
 * re-checks.
 */
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.Dialogs;

public class DialogBase : ObservableRecipient, IDialog
{
    public bool OkIsVisible { get; } = true;
    public bool CancelIsVisible { get; } = true;
    public string OkText { get; set; } = ResourceUtils.AppResource("Ok");
    public string CancelText { get; set; } = ResourceUtils.AppResource("Cancel");

    private bool? dialogResult;

    public DialogBase(string title)
    {
        Title = title;
        OkCommand = new RelayCommand(OkAction, CanConfirm);
        CancelCommand = new RelayCommand(CancelAction);
    }

    /// <summary>
    /// The visibility flags are getter-only, so they can be changed only through these chained
    /// constructors.
    /// </summary>
    public DialogBase(string title, bool cancelIsVisible) : this(title)
    {
        CancelIsVisible = cancelIsVisible;
    }

    public DialogBase(string title, bool cancelIsVisible, bool okIsVisible) : this(title, cancelIsVisible)
    {
        OkIsVisible = okIsVisible;
    }

    public bool? DialogResult
    {
        get => dialogResult;
        // SetProperty raises PropertyChanged, so bound views see the outcome.
        protected set => SetProperty(ref dialogResult,value);
    }

    public string Title { get; protected set;}
    public IRelayCommand OkCommand { get; }
    public IRelayCommand CancelCommand { get; }

    public virtual void InvalidateCommands() => OkCommand.NotifyCanExecuteChanged();
    protected virtual bool CanConfirm() => true;
    protected virtual void OkAction() => DialogResult = true;
    protected virtual void CancelAction() => DialogResult = false;
}
