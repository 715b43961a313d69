using System.Windows.Forms;

namespace LanvoLia.Tools
{
    public static class MyMessageBox
    {
        /// <summary>
        /// show text in a message box with the icon of style
        /// </summary>
        public static DialogResult Show(string text, eMessageBoxStyle style)
        {
            MessageBoxIcon icon = MessageBoxIcon.Information;
            if (style == eMessageBoxStyle.Warning)
                icon = MessageBoxIcon.Warning;
            else if (style == eMessageBoxStyle.Error)
                icon = MessageBoxIcon.Error;
            return MessageBox.Show(text, style.ToString(), MessageBoxButtons.OK, icon);
        }
    }
}
