/*
 * Converts an object to a Form without throwing.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.UI;
using SyroNor.DirectoryMonitor.Common;
using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;
using SyroNor.Utility.UI;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class StubSet
    {
        /// <summary>
        /// Uses as instead of a cast, so both null and any non-Form object give null, and callers
        /// must check the result before use.
        /// </summary>
        static internal Form DeployForm(object fontList)
        {
            return fontList as Form;
        }
    }
}
