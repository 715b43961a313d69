using System;
using System.IO;

namespace LanvoLia.Tools
{
    public static class AppDataPath
    {
        /// <summary>
        /// the program's folder under the user's application data, made when missing
        /// </summary>
        public static string BaseDir()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), typeof(AppDataPath).Assembly.GetName().Name);
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
