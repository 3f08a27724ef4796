/*
 * Converts an object to a Bitmap with a direct cast.
 */
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.UI;
using SyroNor.Utility.UI;
using System.Windows.Forms;
using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;
using System.Drawing;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class NetworkAttribute
    {
        /// <summary>
        /// Because this is a cast and not an as check, null input returns null, while any
        /// non-Bitmap object throws InvalidCastException.
        /// </summary>
        static internal Bitmap DeployForm(object fontList)
        {
            return (Bitmap)fontList;
        }
    }
}
