/*
 * Entry point: it exits if another instance is already running. With "-CheckUpdate" as the first
 * argument it runs only the console version check; otherwise it opens the update wizard.
 */
using System;
using System.Windows.Forms;
using LanvoLia.Tools;

namespace LanvoLia
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (ApplicationTool.GetInstance().IsAlreadyRun())
                return;
            if (args.Length > 0 && args[0] == "-CheckUpdate")
            {
                FrmMain.CheckUpdate();
            }
            else
            {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
                }
        }
    }
}
