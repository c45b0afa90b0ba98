/*
 * Backs the About page with a version label built from a localized resource plus the assembly
 * version, and a command that opens a link passed as its parameter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Reflection;
using System.Threading.Tasks;
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.ViewModels
{
    public class AboutPageViewModel : ObservableObject
    {
        public string Version => $"{ResourceUtils.AppResource("Version")} {Assembly.GetExecutingAssembly().GetName().Version}";

        public IAsyncRelayCommand<string> HyperLinkCommand { get; }

        public AboutPageViewModel()
        {
            HyperLinkCommand = new AsyncRelayCommand<string>(OpenLink);
        }

        private Task OpenLink(string arg)
        {
            // A null parameter opens nothing. The work runs synchronously and returns an
            // already-completed task.
            if (arg == null) return Task.CompletedTask;
            BrowserUtils.OpenUrl(arg);
            return Task.CompletedTask;
        }
    }
}
