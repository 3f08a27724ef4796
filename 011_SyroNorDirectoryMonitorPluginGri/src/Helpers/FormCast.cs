/*
 * Converts an object to a Windows Forms Form with 'as', giving null on mismatch or null input.
 */
using System.Windows.Forms;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class FormCast
    {
        internal static Form As(object value)
        {
            return value as Form;
        }
    }
}
