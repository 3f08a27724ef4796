/*
 * Callbacks a plugin uses to have its host show messages or an unlock dialog, and to clear events.
 */
using System.Windows.Forms;

namespace SyroNor.Core.Plugin.Contracts.Host
{
	public interface IMonitoringPluginHost
	{
		DialogResult ShowMessage(bool modal, string message, string title, SyroNor.Core.Plugin.Host.HostMessageType messageType);

		void ShowUnlockDialog(short amount, string pluginName);

		void ClearEvents();
	}
}
