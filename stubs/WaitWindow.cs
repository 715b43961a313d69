// Stand-in for the Jacksonsoft wait window library, which no package registry serves. Written from FrmMain's calls:
// a small modal window with a message while the work runs on a background thread.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Jacksonsoft
{
    public class WaitWindowEventArgs : EventArgs
    {
        public WaitWindowEventArgs(WaitWindow window)
        {
            Window = window;
        }

        public WaitWindow Window { get; private set; }

        public object Result { get; set; }
    }

    public class WaitWindow
    {
        private readonly Form form = new Form();
        private readonly Label label = new Label();

        private WaitWindow(string message)
        {
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.ControlBox = false;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ClientSize = new Size(320, 80);
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = message;
            form.Controls.Add(label);
        }

        /// <summary>
        /// the text shown, may be set from the work
        /// </summary>
        public string Message
        {
            get { return label.Text; }
            set { label.Invoke((MethodInvoker)delegate { label.Text = value; }); }
        }

        /// <summary>
        /// run work on a background thread while the window shows message, and give back its Result
        /// </summary>
        public static object Show(EventHandler<WaitWindowEventArgs> work, string message)
        {
            WaitWindow window = new WaitWindow(message);
            WaitWindowEventArgs e = new WaitWindowEventArgs(window);
            window.form.Shown += delegate
            {
                new Thread(() =>
                {
                    try
                    {
                        work(window, e);
                    }
                    finally
                    {
                        window.form.BeginInvoke((MethodInvoker)window.form.Close);
                    }
                }).Start();
            };
            window.form.ShowDialog();
            return e.Result;
        }
    }
}
