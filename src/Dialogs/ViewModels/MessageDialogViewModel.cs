/*
 * Message box view model with Yes, No and Cancel buttons. ShowDialog builds it, shows No and
 * Cancel according to the requested action, applies any custom button texts, shows it through
 * App.DialogService and returns the Result set by the button handler that ran.
 */
using System.ComponentModel;
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.Dialogs.ViewModels;

public class MessageDialogViewModel : DialogBase
{
    public ICommand NoButtonCommand { get; }

    public string NoActionText
    {
        get => noActionText;
        set => SetProperty(ref noActionText, value);
    }

    private string noActionText;

    public bool NoActionIsVisible
    {
        get => noActionIsVisible;
        set => SetProperty(ref noActionIsVisible, value);
    }

    private bool noActionIsVisible;

    public MessageDialogViewModel(string title, string message, bool cancelIsVisible) : base(title, cancelIsVisible)
    {
        NoButtonCommand = new RelayCommand(NoAction);

        Message = message;
        // OK acts as the Yes button, so its text replaces the base "Ok" text.
        OkText = ResourceUtils.AppResource("Yes");
        NoActionText = ResourceUtils.AppResource("No");
        CancelText = ResourceUtils.AppResource("Cancel");
    }

    public string Message
    {
        get => message;
        set => SetProperty(ref message, value);
    }

    private string message = string.Empty;

    public MessageDialogAction DialogAction
    {
        get => dialogAction;
        set => SetProperty(ref dialogAction, value);
    }

    private MessageDialogAction dialogAction;

    public static MessageDialogResult ShowDialog(INotifyPropertyChanged owner,
        string title,
        string message,
        MessageDialogAction dialogAction,
        MessageDialogType dialogType = MessageDialogType.Info,
        string? yesText = null,
        string? noText = null,
        string? cancelText = null)
    {
        // Only YesNoCancel shows Cancel.
        var hasCancelButton = dialogAction == MessageDialogAction.YesNoCancel;

        MessageDialogViewModel messageDialog = new(title, message, hasCancelButton)
        {
            DialogType = dialogType,
            DialogAction = dialogAction,
        };

        switch (dialogAction)
        {
            case MessageDialogAction.Yes:
                messageDialog.NoActionIsVisible = false;
                break;
            case MessageDialogAction.YesNo:
            case MessageDialogAction.YesNoCancel:
                messageDialog.NoActionIsVisible = true;
                break;
            // Any other action leaves NoActionIsVisible at its field default of false.
            default:
                break;
        }

        // A null or empty custom text keeps the resource default.
        if (string.IsNullOrEmpty(yesText) == false)
            messageDialog.OkText = yesText;

        if (string.IsNullOrEmpty(noText) == false)
            messageDialog.NoActionText = noText;

        if (string.IsNullOrEmpty(cancelText) == false)
            messageDialog.CancelText = cancelText;

        // Result is read after this call returns, so it holds whatever the pressed button stored.
        App.DialogService.ShowDialog(owner, messageDialog);

        return messageDialog.Result;
    }

    /// <summary>
    /// Stays at the enum's default value if no button handler ran.
    /// </summary>
    public MessageDialogResult Result { get; private set; }

    public MessageDialogType DialogType
    {
        get => dialogType;
        set => SetProperty(ref dialogType, value);
    }

    private MessageDialogType dialogType = MessageDialogType.Info;

    protected override void OkAction()
    {
        base.OkAction();
        Result = MessageDialogResult.Yes;
    }

    protected override void CancelAction()
    {
        base.CancelAction();
        Result = MessageDialogResult.Cancel;
    }

    /// <summary>
    /// Closes with the same false DialogResult as Cancel, so only Result tells No from Cancel.
    /// </summary>
    private void NoAction()
    {
        DialogResult = false;
        Result = MessageDialogResult.No;
    }
}
