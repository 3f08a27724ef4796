namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Composition;
	using System.IO;
	using SyroNor.Core.Logging;
	using SyroNor.Core.Plugin;
	using SyroNor.Core.Plugin.Contracts;
	using SyroNor.Core.Plugin.Contracts.Views;
	using SyroNor.DirectoryMonitor.Plugin.TextLog.Properties;
	using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;
	using SyroNor.Utility;

	/// <summary>
	/// Writes each event of a watched folder as one line to a log file (IMonitoringPlugin, one
	/// instance per monitor), and gives the host its settings view (IMonitoringPluginUI).
	/// </summary>
	[Export(typeof(IMonitoringPlugin))]
	[Export(typeof(IMonitoringPluginUI))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public sealed class TextLogPlugin : IMonitoringPlugin, IMonitoringPluginUI
	{
		/// <summary>
		/// Monitors of several folders may log to the same file, so writes are serialized.
		/// </summary>
		private static readonly object FileLock = new object();

		private readonly IDictionary<string, object> settings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		private IMonitoringPluginHost host;
		private string logFilePath = string.Empty;
		private string outputFormat = Common.DefaultOutputFormat;
		private string header = string.Empty;
		private TimestampType timestamp = TimestampType.DailyRoll;
		private bool paused;

		public string DisplayName
		{
			get { return Resources.PLUGIN_NAME; }
		}

		/// <summary>
		/// An empty log path means logging is off, as the settings view stores it.
		/// </summary>
		public bool Enabled
		{
			get { return !string.IsNullOrWhiteSpace(this.logFilePath); }
		}

		public string PluginName
		{
			get { return "TextLog.Plugin"; }
		}

		public int FeatureId
		{
			get { return Common.FeatureId; }
		}

		public int Priority
		{
			get { return 2; }
		}

		public void LoadSettings(Guid directoryId, IDictionary<string, object> pluginSettings, IDictionary<string, object> pluginOptions)
		{
			this.settings.Clear();
			if (pluginSettings != null)
			{
				foreach (var setting in pluginSettings)
				{
					this.settings[setting.Key] = setting.Value;
				}
			}

			this.logFilePath = Environment.ExpandEnvironmentVariables(this.settings.GetSetting<string>(Common.SettingLogFilePath, string.Empty) ?? string.Empty);
			this.outputFormat = this.settings.GetSetting<string>(Common.SettingOutputTextFormat, Common.DefaultOutputFormat);
			this.header = (this.settings.GetSetting<string>(Common.SettingHeader, string.Empty) ?? string.Empty).Trim();
			this.timestamp = this.settings.GetSetting<TimestampType>(Common.SettingTimeStamp, TimestampType.DailyRoll);
			if (string.IsNullOrWhiteSpace(this.outputFormat))
			{
				this.outputFormat = Common.DefaultOutputFormat;
			}
		}

		public IDictionary<string, object> GetSettings()
		{
			return this.settings;
		}

		public void HandleEvent(MonitoringEventArgs eventDetail)
		{
			if (eventDetail == null || this.paused || !this.Enabled)
			{
				return;
			}

			var path = Common.GetLogFileName(this.logFilePath, this.timestamp);
			if (string.IsNullOrWhiteSpace(path))
			{
				return;
			}

			var line = Macros.Expand(this.outputFormat, eventDetail);
			lock (FileLock)
			{
				try
				{
					// A new file (a new roll period too) starts with the header line; so does the empty
					// file that the settings view creates when the path is set.
					if (this.header.Length > 0 && (!File.Exists(path) || new FileInfo(path).Length == 0))
					{
						line = string.Concat(this.header, Environment.NewLine, line);
					}

					File.AppendAllText(path, line + Environment.NewLine);
				}
				catch (UnauthorizedAccessException ex)
				{
					Log.Warn(ex, Resources.EXT_COULD_NOT_WRITE_TO_FILE_FORBIDDEN, path);
				}
				catch (IOException ex)
				{
					Log.Warn(ex, Resources.EXT_COULD_NOT_WRITE_TO_FILE, path);
				}
			}
		}

		public void PauseProcessing()
		{
			this.paused = true;
		}

		public void ResumeProcessing()
		{
			this.paused = false;
		}

		public bool Initialize(IMonitoringPluginHost host)
		{
			this.host = host;
			return true;
		}

		/// <summary>
		/// The log window is TextLogWindowPlugin's: it goes by the options view's name.
		/// </summary>
		public IView GetView(IDictionary<string, object> settings)
		{
			return null;
		}

		public ISettingsView GetSettingsView(IDictionary<string, object> settings, string directoryPath)
		{
			return new TextLogSettingsView(this.host, settings ?? new Dictionary<string, object>());
		}

		public IOptionsView GetOptionsView(IDictionary<string, object> settings)
		{
			return null;
		}
	}

	/// <summary>
	/// The log window and its options view. They go by another name than the log file writer
	/// (the options view's "SyroNor.DirectoryMonitor.Plugin.TextLog"), and the host keeps a
	/// plugin's options under its name, so they are given by a plugin of that name.
	/// </summary>
	[Export(typeof(IMonitoringPluginUI))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public sealed class TextLogWindowPlugin : IMonitoringPluginUI
	{
		public string PluginName
		{
			get { return "SyroNor.DirectoryMonitor.Plugin.TextLog"; }
		}

		public int FeatureId
		{
			get { return (int)ProductFeatures.TextLogOptionsPlugin; }
		}

		public int Priority
		{
			get { return 2; }
		}

		public bool Initialize(IMonitoringPluginHost host)
		{
			return true;
		}

		public IView GetView(IDictionary<string, object> settings)
		{
			var view = new TextLogView();
			view.LoadSettings(settings ?? new Dictionary<string, object>());
			return view;
		}

		public ISettingsView GetSettingsView(IDictionary<string, object> settings, string directoryPath)
		{
			return null;
		}

		public IOptionsView GetOptionsView(IDictionary<string, object> settings)
		{
			return new TextLogOptionsView(settings ?? new Dictionary<string, object>());
		}
	}
}
