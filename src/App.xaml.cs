/*
 * Loads the saved ID list, then creates the taskbar and the hidden measurement widget on startup.
 * It shares one dialog service, one HTTP client and the ID list across the application. The
 * settings window is kept single: a second request brings the open one forward.
 */
using System.Net.Http;
using System.Windows;
using MvvmDialogs;
using RenlaRix.WPF.Dialogs;
using RenlaRix.WPF.Utils;
using RenlaRix.WPF.ViewModels;
using RenlaRix.WPF.Views;

namespace RenlaRix.WPF;

public partial class App : Application
{
    public static IDialogService DialogService { get; } = new DialogService(new DialogTypeLocator());
    public static HttpClient HttpClient { get; } = new();
    public static IdList IdList { get; } = new();
    public static MeasurementWidgetWindow MeasurementWidgetWindow { get; set; }

    private static Taskbar taskbar;
    private static SettingsView settingsWindow;

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        IdList.Load();

        taskbar = new Taskbar { DataContext = new TaskBarViewModel() };
        taskbar.ForceCreate();

        // the widget registers itself as MeasurementWidgetWindow and starts hidden
        new MeasurementWidgetWindow { DataContext = new MeasurementWidgetViewModel() };
    }

    public static void ShowSettingsWindow()
    {
        if (settingsWindow is null)
        {
            settingsWindow = new SettingsView { DataContext = new SettingsViewModel() };
            // Cleared on close, so the next call builds a new window instead of showing a closed
            // one.
            settingsWindow.Closed += (s, e) => settingsWindow = null;
            settingsWindow.Show();
        }

        settingsWindow.ForceFront();
    }

    /// <summary>
    /// Needs startup to have run, since the widget sets this property itself.
    /// </summary>
    public static void ShowMeasurementWindow() => MeasurementWidgetWindow.ShowHide();

    public static void EndApplication()
    {
        taskbar.Dispose();
        Current.Shutdown();
    }
}
