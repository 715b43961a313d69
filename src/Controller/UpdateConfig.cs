using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace LanvoLia.Controller
{
    /// <summary>
    /// the settings of UpdateConfiguation.xml beside the program, read once
    /// </summary>
    public class UpdateConfig
    {
        private static UpdateConfig instance;

        public static UpdateConfig Instance
        {
            get
            {
                if (instance == null)
                    instance = new UpdateConfig(Path.Combine(Application.StartupPath, "UpdateConfiguation.xml"));
                return instance;
            }
        }

        /// <summary>
        /// read the settings from fileXMLPath; a missing file gives empty values
        /// </summary>
        private UpdateConfig(string fileXMLPath)
        {
            XElement root = File.Exists(fileXMLPath) ? XDocument.Load(fileXMLPath).Root : new XElement("UpdateConfiguation");
            AppName = (string)root.Element("AppName") ?? "";
            ExeFileName = (string)root.Element("ExeFileName") ?? "";
            DownloadURL = (string)root.Element("DownloadURL") ?? "";
            VersionFileName = (string)root.Element("VersionFileName") ?? "";
            CurrentAppVersion = (string)root.Element("CurrentAppVersion") ?? "";
        }

        /// <summary>
        /// the name of the application that is updated
        /// </summary>
        public string AppName { get; set; }
        /// <summary>
        /// the application's exe name without .exe
        /// </summary>
        public string ExeFileName { get; set; }
        /// <summary>
        /// the update server's folder, ending in /
        /// </summary>
        public string DownloadURL { get; set; }
        /// <summary>
        /// the version file's name on the update server
        /// </summary>
        public string VersionFileName { get; set; }
        /// <summary>
        /// the installed version, a decimal such as 1.0
        /// </summary>
        public string CurrentAppVersion { get; set; }
    }
}
