using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LanvoLia.Tools;

namespace LanvoLia.Controller
{
    public static class update
    {
        /// <summary>
        /// fetch downloadsURL + versionFile into resourceDownloadFolder and give back its lines from line startLine on;
        /// null when it can't be fetched
        /// </summary>
        public static List<string> getUpdateInfo(string downloadsURL, string versionFile, string resourceDownloadFolder, int startLine)
        {
            if (!WebDownloader.downloadFromWeb(downloadsURL, versionFile, resourceDownloadFolder))
                return null;
            return File.ReadAllLines(resourceDownloadFolder + versionFile).Skip(startLine - 1).ToList();
        }

        /// <summary>
        /// true when the server has the file at url
        /// </summary>
        public static bool IsURLFileExist(string url)
        {
            return InternetTool.IsInternetAlive(url);
        }

        /// <summary>
        /// download the package filename, end processToEnd, install the package into destinationFolder
        /// and start postProcess with startupCommand; false when the package can't be downloaded
        /// </summary>
        public static bool installUpdateRestart(string downloadsURL, string filename, string destinationFolder, string processToEnd, string postProcess, string startupCommand, string updater)
        {
            string downloadFolder = AppDataPath.BaseDir() + Path.DirectorySeparatorChar;
            if (!WebDownloader.downloadFromWeb(downloadsURL, filename, downloadFolder))
                return false;
            foreach (Process process in Process.GetProcessesByName(processToEnd))
            {
                process.Kill();
                process.WaitForExit();
            }
            InstallUpdate.Install(downloadFolder + filename, destinationFolder, updater);
            Process.Start(postProcess, startupCommand);
            return true;
        }
    }
}
