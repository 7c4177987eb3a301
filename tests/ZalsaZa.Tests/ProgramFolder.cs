using System;
using System.IO;
using System.Linq;
using Base.BaseSetting;
using Xunit;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The tests that use the program folder (SystemPath.ApplicationPath, the test host's folder) run one at a time.
    /// Before the first and after the last, what the program and the tests put there is removed: the names shipped
    /// in ZalsaZa/app, and what the program writes there: the log, the backups, the recovery list and the
    /// default project folder.
    /// </summary>
    [CollectionDefinition("ProgramFolder")]
    public class ProgramFolderCollection : ICollectionFixture<ProgramFolder> { }

    public class ProgramFolder : IDisposable
    {
        public ProgramFolder() { Clean(); }

        public void Dispose() { Clean(); }

        private static void Clean()
        {
            string shipped = UiDriver.Shipped();
            foreach (string name in Directory.GetFileSystemEntries(shipped).Select(Path.GetFileName).Concat(new[] { "log", "FileBackup", "ProjectRecover.binary", "用户工程" }))
            {
                string target = Path.Combine(SystemPath.ApplicationPath, name);
                if (File.Exists(target)) File.Delete(target);
                else if (Directory.Exists(target)) Directory.Delete(target, true);
            }
        }
    }
}
