/*
 * Hands a URL to the operating system shell, which opens it with the registered default handler.
 */
using System.Diagnostics;

namespace RenlaRix.WPF.Utils
{
    internal static class BrowserUtils
    {
        public static void OpenUrl(string url)
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
