/*
 * Drives a small widget window that starts hidden and sizes itself from user settings. It pins
 * itself to a chosen corner of the desktop work area. Closing and minimizing only hide it, so the
 * same instance stays alive and is reachable through App.MeasurementWidgetWindow. Changes to
 * position, width or opacity in Settings.Default are applied live through the PropertyChanged
 * subscription. Resizing always re-runs the corner placement, because the bottom and right
 * positions depend on the current size.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RenlaRix.WPF.Enums;
using RenlaRix.WPF.Properties;
using RenlaRix.WPF.ViewModels;
using RenlaRix.WPF.Utils;
using CommunityToolkit.Mvvm.DependencyInjection;

namespace RenlaRix.WPF.Views
{
    /// <summary>
    /// Interaction logic for MeasurementWidgetWindow.xaml
    /// </summary>
    public partial class MeasurementWidgetWindow
    {
        public MeasurementWidgetWindow()
        {
            InitializeComponent();

            StateChanged += SensorWindow_StateChanged;
            Closing += OnClosing;
            IsVisibleChanged += OnVisibleChanged;

            // The subscription is never removed, which fits the window living for the whole
            // session.
            Settings.Default.PropertyChanged += SettingsChanged;

            Hide();
            ResizeWindow();
            // The stored setting is divided by 100 to map it onto the window's Opacity.
            Opacity = Settings.Default.MeasureWindowOpacity / 100;

            App.MeasurementWidgetWindow = this;
        }

        private void SettingsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null) return;
            if (e.PropertyName == nameof(Settings.Default.MeasureWindowPosition))
                MoveToCorner((WindowPosition)Settings.Default.MeasureWindowPosition);
            
            if (e.PropertyName == nameof(Settings.Default.MeasureWindowWidth))
                ResizeWindow();

            if (e.PropertyName == nameof(Settings.Default.MeasureWindowOpacity))
                Opacity = Settings.Default.MeasureWindowOpacity / 100;
        }

        public void ShowHide()
        {
            if (IsVisible is true)
            {
                Hide();
                return;
            }
            Show();
        }

        private void SensorWindow_StateChanged(object sender, EventArgs e)
        {
            // The state is reset to Normal before hiding, so the next Show brings the window back
            // at normal size rather than minimized.
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
                Hide();
            }
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // Cancelling the close and minimizing instead routes through
            // SensorWindow_StateChanged, which hides the window. The close button therefore hides
            // the window and never disposes it.
            e.Cancel = true;
            WindowState = WindowState.Minimized;
        }

        private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue.Equals(IsVisible))
            {
                // The window is brought forward and snapped back to the configured corner, so a
                // window the user dragged away returns there.
                WindowUtils.ForceFront(this);
                MoveToCorner((WindowPosition)Settings.Default.MeasureWindowPosition);
            }
        }

        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // This lets the borderless widget be dragged with the left mouse button.
            if (e.ChangedButton == MouseButton.Left) this.DragMove();
        }

        private void MoveToCorner() => MoveToCorner((WindowPosition)Settings.Default.MeasureWindowPosition);

        /// <summary>
        /// Vertical and horizontal placement are set independently. Any value outside the four
        /// corners leaves the position unchanged.
        /// </summary>
        private void MoveToCorner(WindowPosition corner)
        {
            switch (corner)
            {
                case WindowPosition.UpLeft:
                    MoveUp();
                    MoveLeft();
                    break;
                case WindowPosition.UpRight:
                    MoveUp();
                    MoveRight();
                    break;
                case WindowPosition.DownLeft:
                    MoveDown();
                    MoveLeft();
                    break;
                case WindowPosition.DownRight:
                    MoveDown();
                    MoveRight();
                    break;
                default:
                    break;
            }
        }

        private void MoveUp()
        {
            Top = SystemParameters.WorkArea.Top;
        }

        private void MoveDown()
        {
            // The window's height is subtracted from the work-area bottom. For example, with a
            // bottom of 1040 and a height of 400, Top becomes 640.
            Top = SystemParameters.WorkArea.Bottom - Height;
        }

        private void MoveLeft()
        {
            Left = SystemParameters.WorkArea.Left;
        }

        private void MoveRight()
        {
            Left = SystemParameters.WorkArea.Right - Width;
        }

        private void OpenSettings_Click(object sender, RoutedEventArgs e)
        {
            App.ShowSettingsWindow();
        }

        private void ResizeWindow()
        {
            double width = Settings.Default.MeasureWindowWidth;
            // The height is derived for a fixed 3:4 width-to-height ratio. For example, a width of
            // 300 gives a height of 400.
            double height = width / 0.75f;
            Height = height;
            Width = width;
            MoveToCorner();
        }
    }
}
