/*
 * Runs a loop of dialogs that asks the user for an integer id, fetches sensor data for that id
 * over HTTP, and asks the user to confirm it. It then adds the id to the given IdList, saves the
 * list and invokes the optional callback. A local state variable picks the step for each pass.
 * Verify moves on to confirmation when the fetch succeeds. When the fetch fails, a warning lets
 * the user add the id anyway, enter another id or leave. Cancelling the id prompt or the warning
 * returns without changing the list.
 */
using System.Net.Http;
using System.Net.Sockets;
using RenlaRix.Core;
using RenlaRix.Core.Exceptions;
using RenlaRix.WPF.Dialogs.ViewModels;
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.Dialogs;

internal static class AddMeasureDialog
{
    /// <summary>
    /// The steps of the loop in Run; each pass of the while loop handles one of them.
    /// </summary>
    private enum AddMeasurementStates
    {
        AskForInput,
        Verify,
        AddId,
        ConfirmSensor
    }

    public static async Task Run(ObservableObject ownerViewModel, IdList idList, Action? idListChangedCallback = null)
    {
        var working = true;

        var state = AddMeasurementStates.AskForInput;

        SensorData newSensor = new();

        // Kept across passes, so a retry prefills the prompt with the last id entered; the first
        // prompt shows 0.
        var id = 0;

        while (working)
        {
            switch (state)
            {
                case AddMeasurementStates.AskForInput:
                    SetValueViewModel<int> setIdViewModel = new(
                        ResourceUtils.AppResource("DialogGetIdTitle"),
                        ResourceUtils.AppResource("DialogGetIdText"),
                        id);

                    var dialogResult = App.DialogService.ShowDialog(ownerViewModel, setIdViewModel);

                    // A false or null result counts as cancel and leaves the method before the
                    // list is touched.
                    if (dialogResult != true)
                        return;

                    id = setIdViewModel.Value;
                    state = AddMeasurementStates.Verify;

                    break;

                case AddMeasurementStates.Verify:
                    try
                    {
                        newSensor = await XmlDeserializeFromURL.GetAsync(App.HttpClient, id);

                        // An empty result is turned into NoXmlException so that it takes the same
                        // warning path as a failed request.
                        if (newSensor.IsEmpty())
                            throw new NoXmlException();

                        state = AddMeasurementStates.ConfirmSensor;
                    }
                    catch (Exception ex) when (ex is HttpRequestException or NoXmlException or HttpResponseException)
                    {
                        // An HttpRequestException reaches the warning only when its
                        // inner-exception chain holds a SocketException with HostNotFound or
                        // TimedOut. Any other HttpRequestException is rethrown by the bare throw
                        // with its original stack. NoXmlException and HttpResponseException always
                        // reach the warning.
                        if (ex is HttpRequestException)
                        {
                            var inner = ex;

                            // Steps into InnerException before testing, so ex itself is never
                            // tested; without a SocketException in the chain the loop ends with
                            // inner null.
                            while (inner is not null)
                            {
                                inner = inner.InnerException;

                                if (inner is SocketException)
                                    break;
                            }

                            if (inner is not SocketException exSocket ||
                                (exSocket.SocketErrorCode != SocketError.HostNotFound &&
                                exSocket.SocketErrorCode != SocketError.TimedOut))
                                throw;
                        }

                        var verifyResult = MessageDialogViewModel.ShowDialog(
                            ownerViewModel,
                            ResourceUtils.AppResource("DialogError"),
                            ResourceUtils.AppResource("UnableToVerifySensor"),
                            MessageDialogAction.YesNoCancel,
                            MessageDialogType.Warn);

                        // Yes adds the id without verified data, No goes back to the id prompt,
                        // and Unknown or Cancel leave the method.
                        switch (verifyResult)
                        {
                            case MessageDialogResult.Unknown:
                            case MessageDialogResult.Cancel:
                                return;
                            case MessageDialogResult.Yes:
                                state = AddMeasurementStates.AddId;
                                break;
                            case MessageDialogResult.No:
                                state = AddMeasurementStates.AskForInput;
                                break;
                        }
                    }

                    break;

                case AddMeasurementStates.ConfirmSensor:
                    // A null text from ToText is shown as an empty message; any answer other than
                    // Yes returns to the id prompt.
                    var messageResult = MessageDialogViewModel.ShowDialog(
                                ownerViewModel,
                                ResourceUtils.AppResource("DialogConfirmTitle"),
                                newSensor.ToText() ?? "",
                                MessageDialogAction.YesNo,
                                MessageDialogType.Question);

                    if (messageResult != MessageDialogResult.Yes)
                    {
                        state = AddMeasurementStates.AskForInput;
                    }
                    else
                    {
                        state = AddMeasurementStates.AddId;

                    }

                    break;

                case AddMeasurementStates.AddId:
                    // The id is saved before the callback runs, so the callback sees the stored
                    // list; clearing working then ends the loop and the method.
                    idList.Add(id);
                    idList.Save();

                    idListChangedCallback?.Invoke();
                    working = false;

                    break;

                default:
                    // Every enum member has a case, so only a value outside the enum reaches this.
                    throw new NotImplementedException();
            }
        }
    }
}
