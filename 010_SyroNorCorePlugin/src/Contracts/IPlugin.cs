namespace SyroNor.Core.Plugin.Contracts
{
    /// <summary>
    /// Base plugin interface.
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Gets the plugin name.
        /// </summary>
        string PluginName
        {
            // Every system, UI and view contract inherits this, so views report a name and feature
            // id just as plugins do.
            get;
        }

        /// <summary>
        /// Gets the feature id.
        /// </summary>
        /// <value>
        /// The feature id.
        /// </value>
        int FeatureId
        {
            // The same id appears on plugins and on the views they return, which lets a view be
            // matched to its plugin.
            get;
        }
    }
}
