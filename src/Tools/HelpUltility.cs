using System.IO;
using System.Windows.Forms;

namespace LanvoLia.Tools
{
    public static class HelpUltility
    {
        /// <summary>
        /// open topic of the program's help, in the Help folder beside the program
        /// </summary>
        public static void ShowHelpTopic(Control parent, string topic)
        {
            Help.ShowHelp(parent, Path.Combine(Path.Combine(Application.StartupPath, "Help"), topic));
        }
    }
}
