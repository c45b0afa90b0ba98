/*
 * Edits an ID list, saves it, and checks that a second list loading the same file gets the same
 * IDs in the same order.
 */
using RenlaRix.WPF;

namespace RenlaRix.Core.Tests;

public class IdListTests
{
    [Fact]
    public void AddMoveAndRemove_SurviveSaveAndLoad()
    {
        // the list's file lies in the user's application data: point it at a temporary folder
        var appData = Directory.CreateTempSubdirectory().FullName;
        // .NET takes the application-data folder from XDG_CONFIG_HOME on Unix and from APPDATA on
        // Windows, so setting both covers either platform.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
        Environment.SetEnvironmentVariable("APPDATA", appData);
        try
        {
            var changes = 0;
            var saved = new IdList();
            saved.ListChanged += (s, e) => changes++;
            saved.Add(101);
            saved.Add(102);
            saved.Add(103);
            saved.Add(101);
            saved.Move(2, 0);
            saved.Remove(102);
            saved.Save();
            // The test expects five events for six calls. The duplicate Add(101) leaves
            // [101,102,103], Move(2,0) gives [103,101,102], and Remove(102) gives [103,101].
            Assert.Equal(5, changes);

            var loaded = new IdList();
            loaded.Load();
            Assert.Equal(new[] { 103, 101 }, loaded.List);
            // Save must write exactly one id_list.txt somewhere under the redirected folder.
            Assert.Single(Directory.GetFiles(appData, "id_list.txt", SearchOption.AllDirectories));
        }
        finally
        {
            Directory.Delete(appData, true);
        }
    }
}
