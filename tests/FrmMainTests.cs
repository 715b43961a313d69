/*
 * Checks that FrmMain builds its wizard and that a second copy of the program quits. The first
 * test expects the form's first control to be a WizardForm that fills the form, with four pages
 * that each have a header image and a four-image list on the first page. The second test holds the
 * run lock here and then starts a copy of update.exe, expecting no output from it.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using LanvoLia.Tools;
using UtilityLibrary.Wizards;
using Xunit;

namespace LanvoLia.Tests
{
    public class FrmMainTests
    {
        [Fact]
        public void FrmMainBuildsWithItsResourcesAndPages()
        {
            using (FrmMain form = new FrmMain())
            {
                WizardForm wizard = (WizardForm)form.Controls[0];
                Assert.Equal(DockStyle.Fill, wizard.Dock);
                Assert.Equal(4, wizard.Pages.Count);
                Assert.All(wizard.Pages, page => Assert.NotNull(page.HeaderImage));
                Assert.Equal(4, wizard.Pages[0].ImageList.Images.Count);
            }
        }

        [Fact]
        public void SecondCopyEndsAtOnce()
        {
            // Takes update.lock in this test process, or finds it already held here, so the copy
            // started below, whose lock path comes from the same assembly name, finds it locked.
            Assert.False(ApplicationTool.GetInstance().IsAlreadyRun());
            string folder = UpdateTests.NewFolder();
            string built = Path.GetDirectoryName(new System.Uri(typeof(FrmMain).Assembly.CodeBase).LocalPath);
            foreach (string file in new[] { "update.exe", "Stubs.dll" })
                File.Copy(Path.Combine(built, file), Path.Combine(folder, file));
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "update.exe") + "\" -CheckUpdate");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process copy = Process.Start(start))
            {
                // ReadToEnd returns only once the copy closes its output, so the empty string
                // means it wrote nothing at all before ending.
                Assert.Equal("", copy.StandardOutput.ReadToEnd());
                copy.WaitForExit();
            }
        }
    }
}
