/*
 * Contract for a plugin view that shows monitoring events in a control and can replay stored
 * events.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyroNor.Core.Plugin.Views
{
	public interface IView : Contracts.IPlugin
	{
		UserControl GetUserControl();

		/// <summary>
		/// Takes a batch of earlier events, while HandleEvent takes a single new event.
		/// </summary>
		void RestoreEvents(IEnumerable<MonitoringEventArgs> events);
		void HandleEvent(MonitoringEventArgs eventDetail);

		void LoadSettings(IDictionary<string, object> settings);
	}
}
