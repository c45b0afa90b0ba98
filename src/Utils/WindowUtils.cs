/*
 * Brings a window forward and focuses it; toggling Topmost raises it above others without leaving
 * it pinned on top.
 */
using System.Windows;

namespace RenlaRix.WPF.Utils
{
    public static class WindowUtils
    {
        public static void ForceFront(this Window window)
        {
            window.Activate();
            window.Topmost = true;
            window.Topmost = false;
            window.Focus();
        }
    }
}
