/*
 * Exercises the update flow against a TestServer. It covers FrmMain.CheckUpdate for each kind of
 * server answer, update.installUpdateRestart end to end with a real process, and the form's
 * background worker on a package that can't be installed. The tests write to the shared
 * UpdateConfig.Instance, read the static UpdateStatus.Result and subscribe to the static
 * InstallUpdate.UpdateControlEvent, so they depend on running one at a time. The process tests
 * copy /bin/sleep and start touch, so they need a Unix system.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LanvoLia.Controller;
using LanvoLia.Model;
using UtilityLibrary.Wizards;
using Xunit;

namespace LanvoLia.Tests
{
    public class UpdateTests
    {
        private static void Configure(TestServer server, string serverVersion)
        {
            // The version file's lines follow the order of the list that the wizard test sets into
            // m_UpdateInfo: name, version, a date, the download URL (this server) and the package
            // name.
            server.Files["version.txt"] = Encoding.ASCII.GetBytes("DemoApp\n" + serverVersion + "\n2026-12-13\n" + server.URL + "\nDemoApp.zip\n");
            UpdateConfig.Instance.DownloadURL = server.URL;
            UpdateConfig.Instance.VersionFileName = "version.txt";
            // With the installed version at 1.0, a server version of "1.2" is newer and "1.0" is
            // the same.
            UpdateConfig.Instance.CurrentAppVersion = "1.0";
        }

        /// <summary>
        /// The last two cases expect DownloadFileFailed both when the package is missing (a 404)
        /// and when the server has stopped listening before the check.
        /// </summary>
        [Theory]
        [InlineData("1.2", true, true, UpdateStatus.UpdateResult.NewVersionAvailable)]
        [InlineData("1.0", true, true, UpdateStatus.UpdateResult.NewVersionUnavailable)]
        [InlineData("1.2", false, true, UpdateStatus.UpdateResult.DownloadFileFailed)]
        [InlineData("1.2", true, false, UpdateStatus.UpdateResult.DownloadFileFailed)]
        public void CheckUpdateReportsWhatTheServerHas(string serverVersion, bool withPackage, bool listening, UpdateStatus.UpdateResult expected)
        {
            using (TestServer server = new TestServer())
            {
                Configure(server, serverVersion);
                if (withPackage)
                    server.Files["DemoApp.zip"] = new byte[1];
                if (!listening)
                    server.Dispose();
                Assert.Equal(expected, FrmMain.CheckUpdate());
            }
        }

        /// <summary>
        /// a copy of sleep named like processToEnd stands in for the running application
        /// </summary>
        private static Process StartApplication(string folder)
        {
            // The copy is named UpdTestApp so that Process.GetProcessesByName("UpdTestApp") in
            // installUpdateRestart finds it; the argument 100 keeps sleep running longer than the
            // test.
            string exe = Path.Combine(folder, "UpdTestApp");
            File.Copy("/bin/sleep", exe);
            return Process.Start(exe, "100");
        }

        internal static string NewFolder()
        {
            // Each call gives a new random folder under the temp path, so runs don't collide; the
            // folders are not removed.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void InstallUpdateRestartEndsInstallsAndStarts()
        {
            string folder = NewFolder();
            string install = Path.Combine(folder, "app");
            string marker = Path.Combine(folder, "started");
            // Builds the package in memory with one ordinary entry in a subfolder and one whose
            // name starts with FrmMain.updaterPrefix, which Install writes to the updater path
            // rather than into the install folder.
            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(archive.CreateEntry("sub/readme.txt").Open()))
                    writer.Write("new");
                using (StreamWriter writer = new StreamWriter(archive.CreateEntry(FrmMain.updaterPrefix + "update.exe").Open()))
                    writer.Write("updater");
            }
            // Install raises a Label event and then a ProgressBar event per entry; with two
            // entries the list is label 1, bar 1*100/2 = 50, label 2, bar 2*100/2 = 100, so
            // events[2] is the second label.
            List<UpdateUIEventArgs> events = new List<UpdateUIEventArgs>();
            EventHandler<UpdateUIEventArgs> record = (sender, e) => events.Add(e);
            InstallUpdate.UpdateControlEvent += record;
            using (TestServer server = new TestServer())
            using (Process application = StartApplication(folder))
            {
                server.Files["DemoApp.zip"] = zip.ToArray();
                // touch with marker as its argument creates that file, which shows that
                // postProcess was started with startupCommand.
                update.installUpdateRestart(server.URL, "DemoApp.zip", install, "UpdTestApp", "touch", marker, Path.Combine(folder, "update.exe"));
                // installUpdateRestart waits for each killed process to exit, so HasExited is
                // already true on return.
                Assert.True(application.HasExited);
            }
            // The event is static, so the handler is removed to keep it from recording events
            // raised by later tests.
            InstallUpdate.UpdateControlEvent -= record;
            Assert.Equal("new", File.ReadAllText(Path.Combine(install, "sub", "readme.txt")));
            Assert.Equal("updater", File.ReadAllText(Path.Combine(folder, "update.exe")));
            Assert.Equal("2/2 " + FrmMain.updaterPrefix + "update.exe", events[2].Description);
            Assert.Equal(100, events[events.Count - 1].ProgressPos);
            // Process.Start returns without waiting for touch, so the test polls for up to 50 x
            // 100 ms.
            for (int i = 0; i < 50 && !File.Exists(marker); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(marker));
        }

        [Fact]
        public void InstallUpdateRestartLeavesTheApplicationWhenThePackageIsMissing()
        {
            string folder = NewFolder();
            using (TestServer server = new TestServer())
            using (Process application = StartApplication(folder))
            {
                // The server has no package, so the download fails and installUpdateRestart
                // returns false before it ends any process or starts touch.
                update.installUpdateRestart(server.URL, "DemoApp.zip", folder, "UpdTestApp", "touch", Path.Combine(folder, "started"), Path.Combine(folder, "update.exe"));
                Assert.False(application.HasExited);
                application.Kill();
            }
            Assert.False(File.Exists(Path.Combine(folder, "started")));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WizardReportsAFailedUpdateOnTheFinalPage(bool corruptPackage)
        {
            // Gives this thread a WinForms synchronization context, so the BackgroundWorker posts
            // its completion back here, where the DoEvents loop below runs it.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (TestServer server = new TestServer())
            using (FrmMain form = new FrmMain())
            {
                // In the corrupt case the package is one byte that is not a zip; otherwise the
                // server answers 404. Both cases expect DownloadFileFailed.
                if (corruptPackage)
                    server.Files["DemoApp.zip"] = new byte[1];
                BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                // Reflection sets the private update info as if a check had run and starts the
                // private worker directly, skipping the wizard's earlier pages.
                typeof(FrmMain).GetField("m_UpdateInfo", flags).SetValue(form, new List<string> { "DemoApp", "1.2", "2026-12-13", server.URL, "DemoApp.zip" });
                ((BackgroundWorker)typeof(FrmMain).GetField("backgroundWorker1", flags).GetValue(form)).RunWorkerAsync();
                WizardForm wizard = (WizardForm)form.Controls[0];
                // Pumps messages for up to 100 x 50 ms until the wizard reaches page index 3, the
                // last of its four pages.
                for (int i = 0; i < 100 && wizard.PageIndex != 3; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.Equal(3, wizard.PageIndex);
                Assert.Equal(UpdateStatus.UpdateResult.DownloadFileFailed, UpdateStatus.Result);
            }
        }
    }
}
