using System.IO;

namespace LanvoLia.Tools
{
    public class ApplicationTool
    {
        private static readonly ApplicationTool instance = new ApplicationTool();
        /// <summary>
        /// the locked file that marks a running copy, held for the process's life
        /// </summary>
        private FileStream runLock;

        public static ApplicationTool GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// true when another copy of the program already runs
        /// </summary>
        public bool IsAlreadyRun()
        {
            if (runLock != null)
                return false;
            FileStream stream = new FileStream(Path.Combine(AppDataPath.BaseDir(), "update.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                stream.Lock(0, 1);
            }
            catch (IOException)
            {
                stream.Close();
                return true;
            }
            runLock = stream;
            return false;
        }
    }
}
