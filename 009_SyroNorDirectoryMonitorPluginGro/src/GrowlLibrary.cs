using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using Growl.Connector;
using Growl.CoreLibrary;

namespace SyroNor.DirectoryMonitor.Plugin.Growl
{
    /// <summary>
    /// Has no members yet; nothing here touches the connector.
    /// </summary>
    public class GrowlLibrary
    {
    }
}
