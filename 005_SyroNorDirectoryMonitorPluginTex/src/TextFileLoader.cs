/*
 * Joins two objects into one string through string.Concat.
 */
using System.Linq;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin.UI;
using SyroNor.DirectoryMonitor.Plugin.TextLog.Properties;
using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;
using SyroNor.Utility.Extensions;
using SyroNor.Utility.UI;
using XmlUtility=SyroNor.Utility.Xml.XmlUtility;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
	internal sealed class TextFileLoader
	{
        /// <summary>
        /// Each argument is turned into text with ToString, and a null one counts as empty, so (5,
        /// null) yields "5" and ("a", 2) yields "a2".
        /// </summary>
        static internal string DeployForm(object fontList, object windowSet)
        {
            return string.Concat(fontList, windowSet);
        }
	}
}
