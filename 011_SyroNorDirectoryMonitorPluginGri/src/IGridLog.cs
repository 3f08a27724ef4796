namespace SyroNor.DirectoryMonitor.Plugin.GridLog
{
    using SyroNor.Core.Plugin.Contracts;

    /// <summary>
    /// The grid log plugin. Its name is the name the grid log's licence is checked and unlocked by.
    /// </summary>
    public interface IGridLog : IMonitoringPluginUI
    {
    }
}
