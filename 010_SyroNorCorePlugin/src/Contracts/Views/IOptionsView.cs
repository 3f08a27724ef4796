using System.Collections.Generic;
using System.Windows.Forms;

namespace SyroNor.Core.Plugin.Contracts.Views
{
    /// <summary>
    /// Interface for views which operate on private options.
    /// </summary>
    public interface IOptionsView : IPlugin
    {
        /// <summary>
        /// Gets the user control.
        /// </summary>
        /// <returns>The user control</returns>
        UserControl GetUserControl();

        /// <summary>
        /// Gets the settings map.
        /// </summary>
        /// <returns>The settings map</returns>
        IDictionary<string, object> GetSettings();
    }
}
