/*
 * Joins two strings with the + operator.
 */
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin.UI;
using SyroNor.DirectoryMonitor.Plugin.TextLog.Properties;
using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;
using SyroNor.Utility.Extensions;
using SyroNor.Utility.UI;
using XmlUtility=SyroNor.Utility.Xml.XmlUtility;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
	internal sealed class MethodConverter
	{
        /// <summary>
        /// A null argument counts as empty, so ("ab", null) yields "ab" and two nulls yield an
        /// empty string rather than null.
        /// </summary>
        static internal string DeployForm(string fontList, string windowSet)
        {
            return fontList + windowSet;
        }
	}
}
