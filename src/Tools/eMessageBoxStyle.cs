/*
 * Icon and severity choices for the application's message boxes.
 */
using System.Windows.Forms;

namespace LanvoLia.Tools
{
    public enum eMessageBoxStyle
    {
        Info,
        Warning,
        Error
    }
}
