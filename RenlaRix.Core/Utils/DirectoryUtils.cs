namespace RenlaRix.Core.Utils;

/// <summary>
/// CreateDirectory does nothing when the folder already exists, so repeated calls are harmless.
/// </summary>
public static class DirectoryUtils
{
    /// <summary>
    /// Creates the folder <paramref name="path"/> when it is missing.
    /// </summary>
    public static void EnsureDirectory(string path) => Directory.CreateDirectory(path);
}
