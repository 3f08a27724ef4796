/*
 * Contract for a plugin that supplies an options control and reports its settings by string key.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyroNor.Core.Plugin.Views
{
	public interface IOptionsView : Contracts.IPlugin
	{
		UserControl GetUserControl();

		IDictionary<string, object> GetSettings();
	}
}
