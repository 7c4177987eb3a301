/*
 * Runs AutoUpdater's version check and download end to end. Each test writes an update list into
 * its own site folder and serves it through FileServer on a free loopback port. It then writes
 * system.ini to point at that server and drives UpdateManager through Init, ProcessJobs and
 * StartDownload. Progress records the finish and error callbacks and signals when all downloads
 * are over, so the tests wait on that signal and do not sleep. The constructor resets the static
 * program folder for each test instance, and Dispose deletes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AutoUpdater;
using UpdateServer;
using Xunit;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The update check and download through AutoUpdater's own classes, against the stand-in update server on loopback.
    /// The program folder (AutoUpdateGlobalVariables.MainApplicationDirectory) is a temp folder per test.
    /// </summary>
    public class AutoUpdaterTests : IDisposable
    {
        /// <summary>
        /// The Guid gives each test instance its own folder. The site files and the update output
        /// both live under it, so the single recursive Delete in Dispose removes everything.
        /// </summary>
        private readonly string m_app = Path.Combine(Path.GetTempPath(), "AutoUpdaterTests_" + Guid.NewGuid().ToString("N"));
        private readonly string m_site;
        private FileServer m_server;

        public AutoUpdaterTests()
        {
            m_site = Path.Combine(m_app, "site");
            Directory.CreateDirectory(Path.Combine(m_site, "files"));
            // This is a static setting, so it is replaced for every test before the test writes
            // the ini or the local config.
            AutoUpdateGlobalVariables.MainApplicationDirectory = m_app;
        }

        public void Dispose()
        {
            if (m_server != null) m_server.Dispose();
            Directory.Delete(m_app, true);
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the operating system choose an unused port. The listener is
            // stopped at once so that FileServer or a dead URL can use the number.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Publishes the update list and points system.ini [AutoUpdate] at the server.</summary>
        private void Serve(params string[] entries)
        {
            // The update entries sit under UpdateRoot/TaxVersion/root. The ini gives
            // ConfigFilePath as update.xml, relative to the server's UrlRoot.
            File.WriteAllText(Path.Combine(m_site, "update.xml"), "<UpdateRoot><TaxVersion><root>" + string.Join("", entries) + "</root></TaxVersion></UpdateRoot>");
            m_server = new FileServer(m_site, FreePort());
            File.WriteAllLines(AutoUpdateGlobalVariables.IniPath, new[] { "[AutoUpdate]", "UrlRoot=" + m_server.UrlRoot, "ConfigFilePath=update.xml" });
        }

        private static string Update(string key, string version, string source, string destination)
        {
            // The description is fixed. Destinations start with a backslash and are relative
            // paths, which the tests later look for under the update folder.
            return string.Format("<update key=\"{0}\" version=\"{1}\" description=\"说明\" source=\"{2}\" destination=\"{3}\"/>", key, version, source, destination);
        }

        private class Progress : IDownLoadProcess
        {
            public readonly List<string> Finished = new List<string>();
            public readonly List<string> Errors = new List<string>();
            public readonly ManualResetEvent AllDone = new ManualResetEvent(false);
            /// <summary>
            /// Only the final callback for each key, where Isfinish is true, is recorded, and
            /// partial byte counts are ignored. The locks guard against callbacks that come from
            /// download threads.
            /// </summary>
            public void DownLoadProcess(string code, int down, int total, bool Isfinish = false) { if (Isfinish) lock (Finished) Finished.Add(code); }
            public void AllFinished() { AllDone.Set(); }
            public void DownLoadError(string code) { lock (Errors) Errors.Add(code); }
        }

        [Fact]
        public void NewerVersionIsFoundAndItsFilesAreDownloadedIntoTheUpdateFolder()
        {
            File.WriteAllText(Path.Combine(m_site, "files", "ZalsaZa.exe"), "new program");
            File.WriteAllBytes(Path.Combine(m_site, "files", "定额库.binary"), new byte[5000]);
            Serve(Update("主程序", "V1.0.0.2", "files/ZalsaZa.exe", "\\ZalsaZa.exe"),
                  Update("定额库", "V2.0", "files/定额库.binary", "\\定额库.binary"),
                  Update("新库", "V1.0", "files/ZalsaZa.exe", "\\新库.binary"));
            // The library is installed in an older version; the new one is recorded but its file is gone.
            File.WriteAllText(m_app + "\\定额库.binary", "old");
            Directory.CreateDirectory(m_app + "\\AutoUpdate");
            File.WriteAllText(AutoUpdateGlobalVariables.LocalConfigFilePath, "<root><file key=\"定额库\" version=\"V1.5\"/><file key=\"新库\" version=\"V1.0\"/></root>");
            Progress progress = new Progress();
            UpdateManager manager = new UpdateManager("v1.0.0.1", progress);

            Assert.True(manager.Init());
            Assert.Equal(new[] { UpdateType.ExistOldVersion, UpdateType.ExistOldVersion, UpdateType.NotExist },
                manager.UpdateInfoList.ConvertAll(u => u.UpdateInfoType).ToArray());
            // ProcessJobs returns the number of queued downloads, which is all three entries here.
            Assert.Equal(3, manager.ProcessJobs());
            manager.StartDownload();

            // The 20 second limit makes a stalled download fail the test instead of hanging it.
            Assert.True(progress.AllDone.WaitOne(20000));
            Assert.Empty(progress.Errors);
            Assert.Equal(new[] { "主程序", "定额库", "新库" }, progress.Finished.ToArray());
            string updateDir = AutoUpdateGlobalVariables.AutoUpdateApplicationDirectory;
            Assert.Equal("new program", File.ReadAllText(updateDir + "\\ZalsaZa.exe"));
            Assert.Equal(5000, new FileInfo(updateDir + "\\定额库.binary").Length);
            // Three files means 新库 was saved under its own destination name, even though its
            // source is the same ZalsaZa.exe.
            Assert.Equal(3, Directory.GetFiles(updateDir).Length);
        }

        [Fact]
        public void SameVersionReportsNoUpdate()
        {
            File.WriteAllText(Path.Combine(m_site, "files", "定额库.binary"), "lib");
            Serve(Update("主程序", "V1.0.0.1", "files/ZalsaZa.exe", "\\ZalsaZa.exe"),
                  Update("定额库", "V2.0", "files/定额库.binary", "\\定额库.binary"),
                  "<execute key=\"定额库\"/>");
            File.WriteAllText(m_app + "\\定额库.binary", "lib");
            Directory.CreateDirectory(m_app + "\\AutoUpdate");
            File.WriteAllText(AutoUpdateGlobalVariables.LocalConfigFilePath, "<root><file key=\"定额库\" version=\"V2.0\"/></root>");
            UpdateManager manager = new UpdateManager("v1.0.0.1", new Progress());

            Assert.True(manager.Init());
            // The execute entry is filtered out by its Operation, so only the two update entries
            // must report ExistLastVersion.
            Assert.All(manager.UpdateInfoList.FindAll(u => u.Operation == OperationType.Update), u => Assert.Equal(UpdateType.ExistLastVersion, u.UpdateInfoType));
            Assert.Equal(0, manager.ProcessJobs());
            // When there is nothing to download, the update folder is never created.
            Assert.False(Directory.Exists(AutoUpdateGlobalVariables.AutoUpdateApplicationDirectory));
        }

        [Fact]
        public void ServerDownOrNotConfiguredGivesTheConnectMessage()
        {
            // On the first call no ini has been written yet. The second call points at a port
            // where nothing listens. Both must return the same message.
            Assert.Equal(CheckVertion.ConnectErrorMessage, CheckVertion.getInstance().CheckUpdate("v1.0.0.1"));

            File.WriteAllLines(AutoUpdateGlobalVariables.IniPath, new[] { "[AutoUpdate]", "UrlRoot=http://127.0.0.1:" + FreePort() + "/", "ConfigFilePath=update.xml" });
            Assert.Equal(CheckVertion.ConnectErrorMessage, CheckVertion.getInstance().CheckUpdate("v1.0.0.1"));
        }

        [Fact]
        public void MissingSourceAndTargetOutsideTheUpdateFolderAreReportedAsErrors()
        {
            File.WriteAllText(Path.Combine(m_site, "files", "a.dll"), "a");
            Serve(Update("丢失", "V1.0", "files/missing.dll", "\\missing.dll"),
                  Update("越界", "V1.0", "files/a.dll", "\\..\\..\\a.dll"),
                  Update("正常", "V1.0", "files/a.dll", "\\a.dll"));
            Progress progress = new Progress();
            UpdateManager manager = new UpdateManager("v1.0.0.1", progress);

            Assert.True(manager.Init());
            manager.ProcessJobs();
            // The destination that climbs out of the update folder is rejected during ProcessJobs,
            // before any download. The missing source fails only once the download runs, so it
            // comes second.
            Assert.Equal(new[] { "越界" }, progress.Errors.ToArray());
            manager.StartDownload();

            Assert.True(progress.AllDone.WaitOne(20000));
            Assert.Equal(new[] { "越界", "丢失" }, progress.Errors.ToArray());
            Assert.Equal(new[] { "正常" }, progress.Finished.ToArray());
            Assert.Equal(new[] { "a.dll" }, Array.ConvertAll(Directory.GetFiles(AutoUpdateGlobalVariables.AutoUpdateApplicationDirectory), Path.GetFileName));
            // The escaping file must not appear in the program folder either.
            Assert.False(File.Exists(m_app + "\\a.dll"));
        }
    }
}
