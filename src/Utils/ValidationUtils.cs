/*
 * Accepts a refresh interval only when it is at least 5.
 */
namespace RenlaRix.WPF.Utils
{
    internal static class ValidationUtils
    {
        public static bool IsRefreshIntervalValid(int checkedInterval)
        {
            return checkedInterval >= 5;
        }
    }
}
