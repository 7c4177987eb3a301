/*
 * Checks INIClass against a temporary path that is new for each test. Reads made before any write
 * give an empty string. Writes create the file with sections in first-write order, and a repeated
 * key is replaced in place. Section and key names match regardless of case. When a key is added to
 * a hand-written file, its comment, padding and blank lines are kept.
 */
using System;
using System.IO;
using IniClass;
using Xunit;

namespace ZalsaZa.Tests
{
    public class IniClassTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps tests from sharing a file, and Dispose deletes it.
        /// </summary>
        private readonly string m_path = Path.Combine(Path.GetTempPath(), "IniClassTests_" + Guid.NewGuid().ToString("N") + ".ini");

        public void Dispose() { File.Delete(m_path); }

        [Fact]
        public void ValuesWrittenAreReadBackAndMissingOnesGiveTheDefault()
        {
            INIClass ini = new INIClass(m_path);
            Assert.False(ini.ExistINIFile());
            Assert.Equal("", ini.IniReadValue("HandleNo", "MainWindow"));

            ini.IniWriteValue("UserProject", "FilePath", @"C:\用户工程");
            ini.IniWriteValue("HandleNo", "MainWindow", "1234");
            ini.IniWriteValue("UserProject", "BrowsedProjectType", "配网定额计价");
            ini.IniWriteValue("HandleNo", "MainWindow", "5678");

            Assert.True(ini.ExistINIFile());
            INIClass other = new INIClass(m_path);
            Assert.Equal(@"C:\用户工程", other.IniReadValue("UserProject", "FilePath"));
            Assert.Equal("配网定额计价", other.IniReadValue("userproject", "browsedprojecttype"));
            Assert.Equal("5678", other.IniReadValue("HandleNo", "MainWindow"));
            Assert.Equal("", other.IniReadValue("HandleNo", "FilePath"));
            Assert.Equal("", other.IniReadValue("Features", "CSG"));
            // The second MainWindow write replaced 1234 on its own line instead of adding another
            // line.
            Assert.Equal(new[] { "[UserProject]", @"FilePath=C:\用户工程", "BrowsedProjectType=配网定额计价", "[HandleNo]", "MainWindow=5678" }, File.ReadAllLines(m_path));
        }

        [Fact]
        public void HandWrittenFileIsReadWithTrimmingAndNewKeysJoinTheirSection()
        {
            File.WriteAllLines(m_path, new[] { "; settings", "[Features]", "  CSG = 1  ", "", "[SoftWareParameter]", "SoftWareAreaType=GUANGXI" });
            INIClass ini = new INIClass(m_path);
            Assert.Equal("1", ini.IniReadValue("Features", "CSG"));
            Assert.Equal("", ini.IniReadValue("Features", "SoftWareAreaType"));

            ini.IniWriteValue("Features", "Lh", "1");
            // Lh=1 goes after the last key of [Features], before the blank line that ends that
            // section.
            Assert.Equal(new[] { "; settings", "[Features]", "  CSG = 1  ", "Lh=1", "", "[SoftWareParameter]", "SoftWareAreaType=GUANGXI" }, File.ReadAllLines(m_path));
        }
    }
}
