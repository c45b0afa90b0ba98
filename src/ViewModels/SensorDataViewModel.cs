/*
 * Wraps one sensor measurement for display and offers a command that opens the measurement's web
 * page, built from its Id, with the default handler.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Threading.Tasks;
using RenlaRix.Core;
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.ViewModels
{
    public class SensorDataViewModel : ObservableObject
    {
        public SensorData Measure { get; }
        public IAsyncRelayCommand OpenWebCommand { get; }

        public SensorDataViewModel(SensorData measure)
        {
            this.Measure = measure;
            OpenWebCommand = new AsyncRelayCommand(OpenWeb);
        }

        private Task OpenWeb()
        {
            // The work is synchronous; the async command only receives an already completed task.
            BrowserUtils.OpenUrl(ServiceConfig.GetMeasureWebAddress(Measure.Id));
            return Task.CompletedTask;
        }
    }
}
