using System;
using System.IO;
using System.IO.Compression;
using LanvoLia.Model;

namespace LanvoLia.Controller
{
    public static class InstallUpdate
    {
        /// <summary>
        /// raised for each entry of the package as it is installed
        /// </summary>
        public static event EventHandler<UpdateUIEventArgs> UpdateControlEvent;

        /// <summary>
        /// unzip package into destinationFolder over the old files; an entry whose name begins with
        /// FrmMain.updaterPrefix is the updater's own new file and goes over updater
        /// </summary>
        public static void Install(string package, string destinationFolder, string updater)
        {
            using (ZipArchive archive = ZipFile.OpenRead(package))
            {
                int count = archive.Entries.Count;
                for (int i = 0; i < count; i++)
                {
                    ZipArchiveEntry entry = archive.Entries[i];
                    RaiseUpdateControlEvent(UIType.Label, string.Format("{0}/{1} {2}", i + 1, count, entry.FullName), 0);
                    string target = entry.Name.StartsWith(FrmMain.updaterPrefix) ? updater : Path.Combine(destinationFolder, entry.FullName);
                    if (entry.Name.Length == 0)
                        Directory.CreateDirectory(target);
                    else
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                    RaiseUpdateControlEvent(UIType.ProgressBar, null, (i + 1) * 100 / count);
                }
            }
        }

        private static void RaiseUpdateControlEvent(UIType type, string description, int progressPos)
        {
            if (UpdateControlEvent != null)
                UpdateControlEvent(null, new UpdateUIEventArgs { UIControlType = type, Description = description, ProgressPos = progressPos });
        }
    }
}
