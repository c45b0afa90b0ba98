namespace RenlaRix.Core.Utils;

public static class DirectoryUtils
{
    public static void EnsureDirectory(string path)
    {
        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);
    }
}
