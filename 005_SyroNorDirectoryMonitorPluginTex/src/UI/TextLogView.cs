namespace SyroNor.DirectoryMonitor.Plugin.TextLog.UI
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Globalization;
	using System.Threading;
	using System.Windows.Forms;
	using SyroNor.Core.Plugin;
	using SyroNor.Core.Plugin.Contracts.Views;
	using SyroNor.Core.Plugin.UI;
	using SyroNor.DirectoryMonitor.Plugin.TextLog.Properties;
	using SyroNor.Utility;

	/// <summary>
	/// The log window: shows each event as one line of text, plain or coloured by event type, with
	/// or without the file name, as the options view (TextLogOptionsView) sets.
	/// </summary>
	public class TextLogView : UserControl, IView
	{
		private readonly RichTextBox textBoxLog;
		private bool richText = true;
		private bool colorCoded = true;
		private bool includeFileName = true;

		public TextLogView()
		{
			this.textBoxLog = new RichTextBox
				{
					Name = "textBoxLog",
					Dock = DockStyle.Fill,
					ReadOnly = true,
					WordWrap = false,
					BackColor = SystemColors.Window
				};
			this.Controls.Add(this.textBoxLog);
			this.Name = "TextLogView";
		}

		public override string Text
		{
			get { return Resources.PLUGIN_NAME; }
		}

		/// <summary>
		/// Matches the options view, whose settings this view reads.
		/// </summary>
		public string PluginName
		{
			get { return "SyroNor.DirectoryMonitor.Plugin.TextLog"; }
		}

		public int FeatureId
		{
			get { return (int)ProductFeatures.TextLogOptionsPlugin; }
		}

		public bool Active { get; set; }

		public UserControl GetUserControl()
		{
			return this;
		}

		public void LoadSettings(IDictionary<string, object> settings)
		{
			this.richText = settings.GetSetting(LogWindowSettingNames.DisplayWithColorCodes, true);
			this.colorCoded = settings.GetSetting(LogWindowSettingNames.ColorCodedText, true);
			this.includeFileName = settings.GetSetting(LogWindowSettingNames.IncludeFileName, true);
		}

		public void RestoreEvents(IEnumerable<MonitoringEventArgs> events, CancellationToken cancelToken)
		{
			if (events == null)
			{
				return;
			}

			foreach (var eventDetail in events)
			{
				if (cancelToken.IsCancellationRequested)
				{
					return;
				}

				this.HandleEvent(eventDetail);
			}
		}

		public void HandleEvent(MonitoringEventArgs eventDetail)
		{
			if (eventDetail == null || this.IsDisposed)
			{
				return;
			}

			if (this.InvokeRequired)
			{
				this.BeginInvoke(new Action<MonitoringEventArgs>(this.HandleEvent), eventDetail);
				return;
			}

			this.AppendLine(eventDetail);
		}

		public ContextMenuStrip GetMenu()
		{
			return null;
		}

		/// <summary>
		/// The line shown for one event: time and event type, then the file unless rich text is
		/// shown without file names.
		/// </summary>
		internal string FormatLine(MonitoringEventArgs eventDetail)
		{
			var line = string.Concat(eventDetail.EventTime.ToString(CultureInfo.CurrentCulture), "  ", eventDetail.EventType.GetDescription());
			if (!this.richText || this.includeFileName)
			{
				line = string.Concat(line, "  ", eventDetail.FullPath);
			}

			return line;
		}

		private void AppendLine(MonitoringEventArgs eventDetail)
		{
			if (!this.textBoxLog.IsHandleCreated)
			{
				// Mono keeps a colour only in a box that has its window, also on a tab not shown yet.
				var handle = this.textBoxLog.Handle;
			}

			var line = this.FormatLine(eventDetail);
			var start = this.textBoxLog.TextLength;
			this.textBoxLog.AppendText(line + Environment.NewLine);
			this.textBoxLog.Select(start, line.Length);
			this.textBoxLog.SelectionColor = this.richText && this.colorCoded ? EventColors.GetColor(eventDetail.EventType) : this.textBoxLog.ForeColor;
			this.textBoxLog.Select(this.textBoxLog.TextLength, 0);
			this.textBoxLog.ScrollToCaret();
		}
	}
}
