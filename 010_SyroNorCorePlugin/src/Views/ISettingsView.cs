/*
 * Contract for a plugin that supplies a settings control and reports its settings by string key.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyroNor.Core.Plugin.Views
{
	public interface ISettingsView : Contracts.IPlugin
	{
		UserControl GetUserControl();

		IDictionary<string, object> GetSettings();
	}
}
