/*
 * Edits the settings of a plugin that writes events to a text log file, and reports on that file.
 * The constructor copies a settings dictionary into the controls, and GetSettings builds a new
 * dictionary from them. The path text and the selected roll type always go through
 * Common.GetLogFileName together, and its result is the file that is cleared, created and shown in
 * the statistics. The log path box's Validating handler records failure in validationFailed, and
 * the control's own Validating handler folds that flag into its cancel. The enable checkbox turns
 * the editing controls on or off and clears any pending error.
 */
namespace SyroNor.DirectoryMonitor.Plugin.TextLog.UI
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using SyroNor.Core.Logging;
	using SyroNor.Core.Plugin;
	using SyroNor.Core.Plugin.Contracts;
	using SyroNor.Core.Plugin.Contracts.Views;
	using SyroNor.DirectoryMonitor.Common;
	using SyroNor.DirectoryMonitor.Plugin.TextLog.Properties;
	using SyroNor.Utility;

	public class TextLogSettingsView : UserControl, ISettingsView, IPlugin
	{
		/// <summary>
		/// Kept so GetUserControl can build a replacement view from the same dictionary after this
		/// one is disposed.
		/// </summary>
		private readonly IDictionary<string, object> viewSettings;
		private readonly IMonitoringPluginHost pluginHost;
		/// <summary>
		/// Set by the path box's Validating handler and read by the control-level Validating
		/// handler, so a bad path still cancels validation of the whole view.
		/// </summary>
		private bool validationFailed;
		private IContainer components;
		private GroupBox groupBoxLogFile;
		private Button buttonBrowse;
		private Label labelLogPath;
		private TextBox textBoxLogPath;
		private Button buttonClearLog;
		private TableLayoutPanel tableLayoutPanelLogDetails;
		private Label labelEvents;
		private Label labelSize;
		private Label labelLastWrite;
		private Label labelLastWriteValue;
		private Label labelSizeValue;
		private Label labelEventsValue;
		private SaveFileDialog saveFileDialog;
		private Label labelTimestamp;
		private RadioButton radioButtonTimestampHourly;
		private RadioButton radioButtonTimestampDaily;
		private RadioButton radioButtonTimestampNone;
		private Label labelNameValue;
		private Label labelFileName;
		private CheckBox checkBoxEnable;
		private TextBox textBoxFormat;
		private Label labelFormat;
		private HelpProvider helpProvider;
		private ErrorProvider errorProvider;
		private Button buttonMacroEditor;
		private TextBox textBoxHeader;
		private Label labelHeader;
		private RadioButton radioButtonTimeStampWeekly;
		private RadioButton radioButtonTimestampMonthly;

		public TextLogSettingsView(IMonitoringPluginHost host, IDictionary<string, object> settings)
		{
			this.InitializeComponent();
			this.helpProvider.HelpNamespace = ProductInfo.SupportUrl ?? this.helpProvider.HelpNamespace;
			this.pluginHost = host;
			this.viewSettings = settings;
			// A null stored path becomes empty, which leaves the plugin shown as disabled by the
			// next statement.
			this.textBoxLogPath.Text = Environment.ExpandEnvironmentVariables(settings.GetSetting<string>(Common.SettingLogFilePath, string.Empty) ?? string.Empty);
			this.textBoxFormat.Text = settings.GetSetting<string>(Common.SettingOutputTextFormat, Common.DefaultOutputFormat);
			this.textBoxHeader.Text = settings.GetSetting<string>(Common.SettingHeader, string.Empty).Trim();
			this.checkBoxEnable.Checked = string.IsNullOrEmpty(this.textBoxLogPath.Text) == false;
			// Called directly because the checkbox starts unchecked, and setting it to false again
			// raises no CheckedChanged, so the controls would otherwise stay enabled.
			this.CheckBoxEnableCheckedChanged(this, EventArgs.Empty);
			// A missing setting falls back to DailyRoll. TimestampType.None, or any value without
			// a case here, leaves the designer default in place, which checks the None button.
			var timestamp = settings.GetSetting<TimestampType>(Common.SettingTimeStamp, TimestampType.DailyRoll);
			switch (timestamp)
			{
				case TimestampType.HourlyRoll:
					this.radioButtonTimestampHourly.Checked = true;
					break;
				case TimestampType.DailyRoll:
					this.radioButtonTimestampDaily.Checked = true;
					break;
				case TimestampType.Weekly:
					this.radioButtonTimeStampWeekly.Checked = true;
					break;
				case TimestampType.Monthly:
					this.radioButtonTimestampMonthly.Checked = true;
					break;
			}
		}

		public override string Text
		{
			get { return Resources.PLUGIN_NAME; }
		}

		public string PluginName
		{
			get { return "TextLog.Plugin"; }
		}

		public int FeatureId
		{
			get { return Common.FeatureId; }
		}

		/// <summary>
		/// A disposed view is replaced by a new one built from the dictionary given to the
		/// constructor, so edits not yet collected through GetSettings are lost.
		/// </summary>
		public UserControl GetUserControl()
		{
			if (this.IsDisposed)
			{
				return new TextLogSettingsView(this.pluginHost, this.viewSettings);
			}

			return this;
		}

		public IDictionary<string, object> GetSettings()
		{
			// Keys compare case-insensitively. When the plugin is disabled, an empty path is
			// stored, and the constructor reads that back as disabled.
			var settings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			if (this.checkBoxEnable.Checked)
			{
				settings.Add(Common.SettingLogFilePath, Environment.ExpandEnvironmentVariables(this.textBoxLogPath.Text));
			}
			else
			{
				settings.Add(Common.SettingLogFilePath, string.Empty);
			}

			settings.Add(Common.SettingTimeStamp, this.GetSelectedTimestamp());
			// A blank or whitespace-only format is saved as the default format, not as empty text.
			settings.Add(Common.SettingOutputTextFormat, string.IsNullOrWhiteSpace(this.textBoxFormat.Text) ? Common.DefaultOutputFormat : this.textBoxFormat.Text);
			settings.Add(Common.SettingHeader, this.textBoxHeader.Text.Trim());
			return settings;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// F1 opens the help namespace as a URL, and returning true consumes the key before
			// normal processing.
			if (keyData == Keys.F1)
			{
				ExternalProcessHelper.LaunchUrl(this.helpProvider.HelpNamespace);
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void TextLogSettingsViewLoad(object sender, EventArgs e)
		{
			this.UpdateFileStats();
		}

		private void ButtonClearLogClick(object sender, EventArgs e)
		{
			// The path is derived with the selected roll type, so with a rolling type only the
			// file for the current period is cleared.
			var path = Common.GetLogFileName(this.textBoxLogPath.Text, this.GetSelectedTimestamp());
			if (string.IsNullOrWhiteSpace(path) == false)
			{
				if (File.Exists(path))
				{
					try
					{
						// The file is left holding just the trimmed header line, or nothing when the
						// header is blank; the next event starts a line of its own.
						File.WriteAllText(path, this.textBoxHeader.Text.Trim().Length > 0 ? this.textBoxHeader.Text.Trim() + Environment.NewLine : string.Empty);
					}
					catch (IOException ex)
					{
						// Write failures are only logged, and the user gets no message; the
						// statistics are refreshed either way.
						Log.Warn(ex, Resources.EXT_COULD_NOT_WRITE_TO_FILE, path);
					}
					catch (UnauthorizedAccessException ex)
					{
						Log.Warn(ex, Resources.EXT_COULD_NOT_WRITE_TO_FILE_FORBIDDEN, path);
					}
				}
			}

			this.UpdateFileStats();
		}

		private void ButtonBrowseClick(object sender, EventArgs e)
		{
			// The dialog starts at the current path only when that file already exists.
			if (File.Exists(this.textBoxLogPath.Text))
			{
				this.saveFileDialog.FileName = this.textBoxLogPath.Text;
			}

			if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.textBoxLogPath.Text = this.saveFileDialog.FileName;
				this.UpdateFileStats();
			}
		}

		private void ButtonMacroEditorClick(object sender, EventArgs e)
		{
			// The text returned by the host replaces the format text.
			this.textBoxFormat.Text = this.pluginHost.ShowMacroEditor(this.textBoxFormat.Text, true, new[] { Macros.MacroCount });
		}

		private void RadioButtonTimestampCheckedChanged(object sender, EventArgs e)
		{
			// Switching buttons raises CheckedChanged on both the button losing the check and the
			// one gaining it; this filter keeps one refresh per switch.
			if (((RadioButton)sender).Checked)
			{
				this.UpdateFileStats();
			}
		}

		private void TextBoxLogPathValidated(object sender, EventArgs e)
		{
			this.UpdateFileStats();
		}

		private void TextBoxLogPathValidating(object sender, CancelEventArgs e)
		{
			this.validationFailed = false;
			this.errorProvider.SetError(this.textBoxLogPath, string.Empty);
			if (this.checkBoxEnable.Checked)
			{
				// Rejects a path whose derived file name is blank, or text ending in a directory
				// separator, such as "C:\logs\" on Windows. The check runs only while the plugin
				// is enabled.
				if (string.IsNullOrWhiteSpace(Common.GetLogFileName(this.textBoxLogPath.Text, this.GetSelectedTimestamp())) || this.textBoxLogPath.Text.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
				{
					this.errorProvider.SetError(this.textBoxLogPath, Resources.MSG_PROVIDE_FILE_NAME);
					e.Cancel = true;
					this.validationFailed = true;
					this.textBoxLogPath.Focus();
				}
			}
		}

		private void TextLogSettingsViewValidating(object sender, CancelEventArgs e)
		{
			if (this.checkBoxEnable.Checked)
			{
				// When the file is missing, its directory and an empty file are created so the
				// statistics have something to read.
				var currentLogPath = Common.GetLogFileName(this.textBoxLogPath.Text, this.GetSelectedTimestamp());
				if (!string.IsNullOrWhiteSpace(currentLogPath))
				{
					if (File.Exists(currentLogPath) == false)
					{
						try
						{
							if (string.IsNullOrWhiteSpace(Path.GetDirectoryName(currentLogPath)) == false)
							{
								if (Directory.Exists(Path.GetDirectoryName(currentLogPath)) == false)
								{
									Directory.CreateDirectory(Path.GetDirectoryName(currentLogPath));
								}
							}

							// File.Create returns an open stream, and disposing it at once
							// releases the handle.
							File.Create(currentLogPath).Dispose();
						}
						catch (UnauthorizedAccessException ex)
						{
							Log.Error(ex, Resources.EXT_COULD_NOT_CREATE, currentLogPath);
							e.Cancel = true;
							this.pluginHost.ShowMessage(true, string.Format(CultureInfo.CurrentCulture, Resources.MSG_COULD_NOT_CREATE_FILE, currentLogPath, ex.Message), Resources.ERROR, HostMessageType.Warning);
						}
						catch (IOException ex)
						{
							Log.Error(ex, Resources.EXT_COULD_NOT_CREATE, currentLogPath);
							e.Cancel = true;
							this.pluginHost.ShowMessage(true, string.Format(CultureInfo.CurrentCulture, Resources.MSG_COULD_NOT_CREATE_FILE, currentLogPath, ex.Message), Resources.ERROR, HostMessageType.Warning);
						}
						catch (ArgumentException ex)
						{
							Log.Error(ex, Resources.EXT_COULD_NOT_CREATE, currentLogPath);
						}
					}
				}

				this.UpdateFileStats();

				// Keeps a cancel from a failed create and also cancels when the path box's own
				// check failed.
				e.Cancel = e.Cancel || this.validationFailed;
			}
		}

		private void CheckBoxEnableCheckedChanged(object sender, EventArgs e)
		{
			var enable = this.checkBoxEnable.Checked;
			this.textBoxLogPath.Enabled = enable;
			this.textBoxFormat.Enabled = enable;
			this.textBoxHeader.Enabled = enable;
			this.buttonBrowse.Enabled = enable;
			this.buttonMacroEditor.Enabled = enable;
			this.radioButtonTimestampDaily.Enabled = enable;
			this.radioButtonTimestampHourly.Enabled = enable;
			this.radioButtonTimestampNone.Enabled = enable;
			this.radioButtonTimeStampWeekly.Enabled = enable;
			this.radioButtonTimestampMonthly.Enabled = enable;
			// Disabling removes the need for a path, so pending errors and the failure flag are
			// reset.
			this.errorProvider.Clear();
			this.validationFailed = false;
		}

		/// <summary>
		/// The buttons are checked in a fixed order, and when none of the four rolling buttons is
		/// checked, the result is None.
		/// </summary>
		private TimestampType GetSelectedTimestamp()
		{
			if (this.radioButtonTimestampHourly.Checked)
			{
				return TimestampType.HourlyRoll;
			}

			if (this.radioButtonTimestampDaily.Checked)
			{
				return TimestampType.DailyRoll;
			}

			if (this.radioButtonTimeStampWeekly.Checked)
			{
				return TimestampType.Weekly;
			}

			if (this.radioButtonTimestampMonthly.Checked)
			{
				return TimestampType.Monthly;
			}

			return TimestampType.None;
		}

		/// <summary>
		/// Only the branch for an existing file enables the clear button and shows the details
		/// table; the other branches change only the labels. A missing or empty path falls into the
		/// missing-file branch, because File.Exists returns false for it.
		/// </summary>
		private void UpdateFileStats()
		{
			var path = Common.GetLogFileName(this.textBoxLogPath.Text, this.GetSelectedTimestamp());
			try
			{
				if (File.Exists(path))
				{
					this.buttonClearLog.Enabled = true;
					this.tableLayoutPanelLogDetails.Visible = true;
					var info = new FileInfo(path);
					this.labelNameValue.Text = Path.GetFileName(path);
					// The whole file is read to count lines; the header line at the top is no event.
					this.labelEventsValue.Text = File.ReadAllLines(info.FullName).Skip(this.textBoxHeader.Text.Trim().Length > 0 ? 1 : 0).Count().ToString(CultureInfo.CurrentCulture);
					this.labelLastWriteValue.Text = info.LastWriteTime.ToString(CultureInfo.CurrentCulture);
					// Integer division truncates: a 1500-byte file shows as 1 followed by the
					// kilobytes suffix, and anything under 1024 bytes shows 0.
					this.labelSizeValue.Text = string.Concat((info.Length / 1024).ToString(CultureInfo.CurrentCulture), Resources.KILOBYTES);
				}
				else
				{
					this.labelNameValue.Text = string.Empty;
					if (string.IsNullOrEmpty(path) == false)
					{
						this.labelNameValue.Text = Path.GetFileName(path);
					}

					this.labelEventsValue.Text = Resources.ZERO;
					this.labelLastWriteValue.Text = Resources.NEVER;
					this.labelSizeValue.Text = string.Concat(Resources.ZERO, Resources.KILOBYTES);
				}
			}
			catch (IOException ex)
			{
				Log.Error(null, Resources.EXT_COULD_NOT_OPEN_FILE, ex.Message);
				this.labelNameValue.Text = string.Empty;
				if (string.IsNullOrEmpty(path) == false)
				{
					this.labelNameValue.Text = Path.GetFileName(path);
				}

				this.labelEventsValue.Text = Resources.ZERO;
				this.labelLastWriteValue.Text = Resources.NEVER;
				this.labelSizeValue.Text = string.Concat(Resources.ZERO, Resources.KILOBYTES);
			}
		}

		/// <summary>
		/// Of the components created in InitializeComponent, only the error provider is added to
		/// components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and applies their layout, help and error-icon settings from the
		/// form's resources. It starts with the None timestamp button checked and wires the event
		/// handlers above to their controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			var resources = new ComponentResourceManager(typeof(TextLogSettingsView));
			this.groupBoxLogFile = new GroupBox();
			this.radioButtonTimestampMonthly = new RadioButton();
			this.radioButtonTimeStampWeekly = new RadioButton();
			this.textBoxHeader = new TextBox();
			this.labelHeader = new Label();
			this.buttonMacroEditor = new Button();
			this.textBoxFormat = new TextBox();
			this.checkBoxEnable = new CheckBox();
			this.labelTimestamp = new Label();
			this.radioButtonTimestampHourly = new RadioButton();
			this.radioButtonTimestampDaily = new RadioButton();
			this.radioButtonTimestampNone = new RadioButton();
			this.tableLayoutPanelLogDetails = new TableLayoutPanel();
			this.labelNameValue = new Label();
			this.labelFileName = new Label();
			this.labelLastWriteValue = new Label();
			this.labelLastWrite = new Label();
			this.labelSizeValue = new Label();
			this.labelSize = new Label();
			this.labelEventsValue = new Label();
			this.labelEvents = new Label();
			this.buttonClearLog = new Button();
			this.buttonBrowse = new Button();
			this.labelLogPath = new Label();
			this.textBoxLogPath = new TextBox();
			this.labelFormat = new Label();
			this.saveFileDialog = new SaveFileDialog();
			this.helpProvider = new HelpProvider();
			this.errorProvider = new ErrorProvider(this.components);
			this.groupBoxLogFile.SuspendLayout();
			this.tableLayoutPanelLogDetails.SuspendLayout();
			((ISupportInitialize)this.errorProvider).BeginInit();
			this.SuspendLayout();

			resources.ApplyResources(this.groupBoxLogFile, "groupBoxLogFile");
			this.groupBoxLogFile.Controls.Add(this.radioButtonTimestampMonthly);
			this.groupBoxLogFile.Controls.Add(this.radioButtonTimeStampWeekly);
			this.groupBoxLogFile.Controls.Add(this.textBoxHeader);
			this.groupBoxLogFile.Controls.Add(this.labelHeader);
			this.groupBoxLogFile.Controls.Add(this.buttonMacroEditor);
			this.groupBoxLogFile.Controls.Add(this.textBoxFormat);
			this.groupBoxLogFile.Controls.Add(this.checkBoxEnable);
			this.groupBoxLogFile.Controls.Add(this.labelTimestamp);
			this.groupBoxLogFile.Controls.Add(this.radioButtonTimestampHourly);
			this.groupBoxLogFile.Controls.Add(this.radioButtonTimestampDaily);
			this.groupBoxLogFile.Controls.Add(this.radioButtonTimestampNone);
			this.groupBoxLogFile.Controls.Add(this.tableLayoutPanelLogDetails);
			this.groupBoxLogFile.Controls.Add(this.buttonClearLog);
			this.groupBoxLogFile.Controls.Add(this.buttonBrowse);
			this.groupBoxLogFile.Controls.Add(this.labelLogPath);
			this.groupBoxLogFile.Controls.Add(this.textBoxLogPath);
			this.groupBoxLogFile.Controls.Add(this.labelFormat);
			this.errorProvider.SetError(this.groupBoxLogFile, resources.GetString("groupBoxLogFile.Error"));
			this.helpProvider.SetHelpKeyword(this.groupBoxLogFile, resources.GetString("groupBoxLogFile.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.groupBoxLogFile, (HelpNavigator)resources.GetObject("groupBoxLogFile.HelpNavigator"));
			this.helpProvider.SetHelpString(this.groupBoxLogFile, resources.GetString("groupBoxLogFile.HelpString"));
			this.errorProvider.SetIconAlignment(this.groupBoxLogFile, (ErrorIconAlignment)resources.GetObject("groupBoxLogFile.IconAlignment"));
			this.errorProvider.SetIconPadding(this.groupBoxLogFile, (int)resources.GetObject("groupBoxLogFile.IconPadding"));
			this.groupBoxLogFile.Name = "groupBoxLogFile";
			this.helpProvider.SetShowHelp(this.groupBoxLogFile, (bool)resources.GetObject("groupBoxLogFile.ShowHelp"));
			this.groupBoxLogFile.TabStop = false;

			resources.ApplyResources(this.radioButtonTimestampMonthly, "radioButtonTimestampMonthly");
			this.errorProvider.SetError(this.radioButtonTimestampMonthly, resources.GetString("radioButtonTimestampMonthly.Error"));
			this.helpProvider.SetHelpKeyword(this.radioButtonTimestampMonthly, resources.GetString("radioButtonTimestampMonthly.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.radioButtonTimestampMonthly, (HelpNavigator)resources.GetObject("radioButtonTimestampMonthly.HelpNavigator"));
			this.helpProvider.SetHelpString(this.radioButtonTimestampMonthly, resources.GetString("radioButtonTimestampMonthly.HelpString"));
			this.errorProvider.SetIconAlignment(this.radioButtonTimestampMonthly, (ErrorIconAlignment)resources.GetObject("radioButtonTimestampMonthly.IconAlignment"));
			this.errorProvider.SetIconPadding(this.radioButtonTimestampMonthly, (int)resources.GetObject("radioButtonTimestampMonthly.IconPadding"));
			this.radioButtonTimestampMonthly.Name = "radioButtonTimestampMonthly";
			this.helpProvider.SetShowHelp(this.radioButtonTimestampMonthly, (bool)resources.GetObject("radioButtonTimestampMonthly.ShowHelp"));
			this.radioButtonTimestampMonthly.UseVisualStyleBackColor = true;
			this.radioButtonTimestampMonthly.CheckedChanged += new EventHandler(this.RadioButtonTimestampCheckedChanged);

			resources.ApplyResources(this.radioButtonTimeStampWeekly, "radioButtonTimeStampWeekly");
			this.errorProvider.SetError(this.radioButtonTimeStampWeekly, resources.GetString("radioButtonTimeStampWeekly.Error"));
			this.helpProvider.SetHelpKeyword(this.radioButtonTimeStampWeekly, resources.GetString("radioButtonTimeStampWeekly.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.radioButtonTimeStampWeekly, (HelpNavigator)resources.GetObject("radioButtonTimeStampWeekly.HelpNavigator"));
			this.helpProvider.SetHelpString(this.radioButtonTimeStampWeekly, resources.GetString("radioButtonTimeStampWeekly.HelpString"));
			this.errorProvider.SetIconAlignment(this.radioButtonTimeStampWeekly, (ErrorIconAlignment)resources.GetObject("radioButtonTimeStampWeekly.IconAlignment"));
			this.errorProvider.SetIconPadding(this.radioButtonTimeStampWeekly, (int)resources.GetObject("radioButtonTimeStampWeekly.IconPadding"));
			this.radioButtonTimeStampWeekly.Name = "radioButtonTimeStampWeekly";
			this.helpProvider.SetShowHelp(this.radioButtonTimeStampWeekly, (bool)resources.GetObject("radioButtonTimeStampWeekly.ShowHelp"));
			this.radioButtonTimeStampWeekly.UseVisualStyleBackColor = true;
			this.radioButtonTimeStampWeekly.CheckedChanged += new EventHandler(this.RadioButtonTimestampCheckedChanged);

			resources.ApplyResources(this.textBoxHeader, "textBoxHeader");
			this.errorProvider.SetError(this.textBoxHeader, resources.GetString("textBoxHeader.Error"));
			this.helpProvider.SetHelpKeyword(this.textBoxHeader, resources.GetString("textBoxHeader.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.textBoxHeader, (HelpNavigator)resources.GetObject("textBoxHeader.HelpNavigator"));
			this.helpProvider.SetHelpString(this.textBoxHeader, resources.GetString("textBoxHeader.HelpString"));
			this.errorProvider.SetIconAlignment(this.textBoxHeader, (ErrorIconAlignment)resources.GetObject("textBoxHeader.IconAlignment"));
			this.errorProvider.SetIconPadding(this.textBoxHeader, (int)resources.GetObject("textBoxHeader.IconPadding"));
			this.textBoxHeader.Name = "textBoxHeader";
			this.helpProvider.SetShowHelp(this.textBoxHeader, (bool)resources.GetObject("textBoxHeader.ShowHelp"));

			resources.ApplyResources(this.labelHeader, "labelHeader");
			this.errorProvider.SetError(this.labelHeader, resources.GetString("labelHeader.Error"));
			this.helpProvider.SetHelpKeyword(this.labelHeader, resources.GetString("labelHeader.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelHeader, (HelpNavigator)resources.GetObject("labelHeader.HelpNavigator"));
			this.helpProvider.SetHelpString(this.labelHeader, resources.GetString("labelHeader.HelpString"));
			this.errorProvider.SetIconAlignment(this.labelHeader, (ErrorIconAlignment)resources.GetObject("labelHeader.IconAlignment"));
			this.errorProvider.SetIconPadding(this.labelHeader, (int)resources.GetObject("labelHeader.IconPadding"));
			this.labelHeader.Name = "labelHeader";
			this.helpProvider.SetShowHelp(this.labelHeader, (bool)resources.GetObject("labelHeader.ShowHelp"));

			resources.ApplyResources(this.buttonMacroEditor, "buttonMacroEditor");
			this.errorProvider.SetError(this.buttonMacroEditor, resources.GetString("buttonMacroEditor.Error"));
			this.helpProvider.SetHelpKeyword(this.buttonMacroEditor, resources.GetString("buttonMacroEditor.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.buttonMacroEditor, (HelpNavigator)resources.GetObject("buttonMacroEditor.HelpNavigator"));
			this.helpProvider.SetHelpString(this.buttonMacroEditor, resources.GetString("buttonMacroEditor.HelpString"));
			this.errorProvider.SetIconAlignment(this.buttonMacroEditor, (ErrorIconAlignment)resources.GetObject("buttonMacroEditor.IconAlignment"));
			this.errorProvider.SetIconPadding(this.buttonMacroEditor, (int)resources.GetObject("buttonMacroEditor.IconPadding"));
			this.buttonMacroEditor.Image = Resources.edit;
			this.buttonMacroEditor.Name = "buttonMacroEditor";
			this.helpProvider.SetShowHelp(this.buttonMacroEditor, (bool)resources.GetObject("buttonMacroEditor.ShowHelp"));
			this.buttonMacroEditor.UseVisualStyleBackColor = true;
			this.buttonMacroEditor.Click += new EventHandler(this.ButtonMacroEditorClick);

			resources.ApplyResources(this.textBoxFormat, "textBoxFormat");
			this.errorProvider.SetError(this.textBoxFormat, resources.GetString("textBoxFormat.Error"));
			this.helpProvider.SetHelpKeyword(this.textBoxFormat, resources.GetString("textBoxFormat.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.textBoxFormat, (HelpNavigator)resources.GetObject("textBoxFormat.HelpNavigator"));
			this.helpProvider.SetHelpString(this.textBoxFormat, resources.GetString("textBoxFormat.HelpString"));
			this.errorProvider.SetIconAlignment(this.textBoxFormat, (ErrorIconAlignment)resources.GetObject("textBoxFormat.IconAlignment"));
			this.errorProvider.SetIconPadding(this.textBoxFormat, (int)resources.GetObject("textBoxFormat.IconPadding"));
			this.textBoxFormat.Name = "textBoxFormat";
			this.helpProvider.SetShowHelp(this.textBoxFormat, (bool)resources.GetObject("textBoxFormat.ShowHelp"));

			resources.ApplyResources(this.checkBoxEnable, "checkBoxEnable");
			this.errorProvider.SetError(this.checkBoxEnable, resources.GetString("checkBoxEnable.Error"));
			this.helpProvider.SetHelpKeyword(this.checkBoxEnable, resources.GetString("checkBoxEnable.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.checkBoxEnable, (HelpNavigator)resources.GetObject("checkBoxEnable.HelpNavigator"));
			this.helpProvider.SetHelpString(this.checkBoxEnable, resources.GetString("checkBoxEnable.HelpString"));
			this.errorProvider.SetIconAlignment(this.checkBoxEnable, (ErrorIconAlignment)resources.GetObject("checkBoxEnable.IconAlignment"));
			this.errorProvider.SetIconPadding(this.checkBoxEnable, (int)resources.GetObject("checkBoxEnable.IconPadding"));
			this.checkBoxEnable.Name = "checkBoxEnable";
			this.helpProvider.SetShowHelp(this.checkBoxEnable, (bool)resources.GetObject("checkBoxEnable.ShowHelp"));
			this.checkBoxEnable.UseVisualStyleBackColor = true;
			this.checkBoxEnable.CheckedChanged += new EventHandler(this.CheckBoxEnableCheckedChanged);

			resources.ApplyResources(this.labelTimestamp, "labelTimestamp");
			this.errorProvider.SetError(this.labelTimestamp, resources.GetString("labelTimestamp.Error"));
			this.helpProvider.SetHelpKeyword(this.labelTimestamp, resources.GetString("labelTimestamp.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelTimestamp, (HelpNavigator)resources.GetObject("labelTimestamp.HelpNavigator"));
			this.helpProvider.SetHelpString(this.labelTimestamp, resources.GetString("labelTimestamp.HelpString"));
			this.errorProvider.SetIconAlignment(this.labelTimestamp, (ErrorIconAlignment)resources.GetObject("labelTimestamp.IconAlignment"));
			this.errorProvider.SetIconPadding(this.labelTimestamp, (int)resources.GetObject("labelTimestamp.IconPadding"));
			this.labelTimestamp.Name = "labelTimestamp";
			this.helpProvider.SetShowHelp(this.labelTimestamp, (bool)resources.GetObject("labelTimestamp.ShowHelp"));

			resources.ApplyResources(this.radioButtonTimestampHourly, "radioButtonTimestampHourly");
			this.errorProvider.SetError(this.radioButtonTimestampHourly, resources.GetString("radioButtonTimestampHourly.Error"));
			this.helpProvider.SetHelpKeyword(this.radioButtonTimestampHourly, resources.GetString("radioButtonTimestampHourly.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.radioButtonTimestampHourly, (HelpNavigator)resources.GetObject("radioButtonTimestampHourly.HelpNavigator"));
			this.helpProvider.SetHelpString(this.radioButtonTimestampHourly, resources.GetString("radioButtonTimestampHourly.HelpString"));
			this.errorProvider.SetIconAlignment(this.radioButtonTimestampHourly, (ErrorIconAlignment)resources.GetObject("radioButtonTimestampHourly.IconAlignment"));
			this.errorProvider.SetIconPadding(this.radioButtonTimestampHourly, (int)resources.GetObject("radioButtonTimestampHourly.IconPadding"));
			this.radioButtonTimestampHourly.Name = "radioButtonTimestampHourly";
			this.helpProvider.SetShowHelp(this.radioButtonTimestampHourly, (bool)resources.GetObject("radioButtonTimestampHourly.ShowHelp"));
			this.radioButtonTimestampHourly.UseVisualStyleBackColor = true;
			this.radioButtonTimestampHourly.CheckedChanged += new EventHandler(this.RadioButtonTimestampCheckedChanged);

			resources.ApplyResources(this.radioButtonTimestampDaily, "radioButtonTimestampDaily");
			this.errorProvider.SetError(this.radioButtonTimestampDaily, resources.GetString("radioButtonTimestampDaily.Error"));
			this.helpProvider.SetHelpKeyword(this.radioButtonTimestampDaily, resources.GetString("radioButtonTimestampDaily.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.radioButtonTimestampDaily, (HelpNavigator)resources.GetObject("radioButtonTimestampDaily.HelpNavigator"));
			this.helpProvider.SetHelpString(this.radioButtonTimestampDaily, resources.GetString("radioButtonTimestampDaily.HelpString"));
			this.errorProvider.SetIconAlignment(this.radioButtonTimestampDaily, (ErrorIconAlignment)resources.GetObject("radioButtonTimestampDaily.IconAlignment"));
			this.errorProvider.SetIconPadding(this.radioButtonTimestampDaily, (int)resources.GetObject("radioButtonTimestampDaily.IconPadding"));
			this.radioButtonTimestampDaily.Name = "radioButtonTimestampDaily";
			this.helpProvider.SetShowHelp(this.radioButtonTimestampDaily, (bool)resources.GetObject("radioButtonTimestampDaily.ShowHelp"));
			this.radioButtonTimestampDaily.UseVisualStyleBackColor = true;
			this.radioButtonTimestampDaily.CheckedChanged += new EventHandler(this.RadioButtonTimestampCheckedChanged);

			resources.ApplyResources(this.radioButtonTimestampNone, "radioButtonTimestampNone");
			this.radioButtonTimestampNone.Checked = true;
			this.errorProvider.SetError(this.radioButtonTimestampNone, resources.GetString("radioButtonTimestampNone.Error"));
			this.helpProvider.SetHelpKeyword(this.radioButtonTimestampNone, resources.GetString("radioButtonTimestampNone.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.radioButtonTimestampNone, (HelpNavigator)resources.GetObject("radioButtonTimestampNone.HelpNavigator"));
			this.helpProvider.SetHelpString(this.radioButtonTimestampNone, resources.GetString("radioButtonTimestampNone.HelpString"));
			this.errorProvider.SetIconAlignment(this.radioButtonTimestampNone, (ErrorIconAlignment)resources.GetObject("radioButtonTimestampNone.IconAlignment"));
			this.errorProvider.SetIconPadding(this.radioButtonTimestampNone, (int)resources.GetObject("radioButtonTimestampNone.IconPadding"));
			this.radioButtonTimestampNone.Name = "radioButtonTimestampNone";
			this.helpProvider.SetShowHelp(this.radioButtonTimestampNone, (bool)resources.GetObject("radioButtonTimestampNone.ShowHelp"));
			this.radioButtonTimestampNone.TabStop = true;
			this.radioButtonTimestampNone.UseVisualStyleBackColor = true;
			this.radioButtonTimestampNone.CheckedChanged += new EventHandler(this.RadioButtonTimestampCheckedChanged);

			resources.ApplyResources(this.tableLayoutPanelLogDetails, "tableLayoutPanelLogDetails");
			this.tableLayoutPanelLogDetails.Controls.Add(this.labelNameValue, 1, 0);
			this.tableLayoutPanelLogDetails.Controls.Add(this.labelFileName, 0, 0);
			this.tableLayoutPanelLogDetails.Controls.Add(this.labelLastWriteValue, 1, 3);
			this.tableLayoutPanelLogDetails.Controls.Add(this.labelLastWrite, 0, 3);
			this.tableLayoutPanelLogDetails.Controls.Add(this.labelSizeValue, 1, 2);
			this.tableLayoutPanelLogDetails.Controls.Add(this.labelSize, 0, 2);
			this.tableLayoutPanelLogDetails.Controls.Add(this.labelEventsValue, 1, 1);
			this.tableLayoutPanelLogDetails.Controls.Add(this.labelEvents, 0, 1);
			this.errorProvider.SetError(this.tableLayoutPanelLogDetails, resources.GetString("tableLayoutPanelLogDetails.Error"));
			this.helpProvider.SetHelpKeyword(this.tableLayoutPanelLogDetails, resources.GetString("tableLayoutPanelLogDetails.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.tableLayoutPanelLogDetails, (HelpNavigator)resources.GetObject("tableLayoutPanelLogDetails.HelpNavigator"));
			this.helpProvider.SetHelpString(this.tableLayoutPanelLogDetails, resources.GetString("tableLayoutPanelLogDetails.HelpString"));
			this.errorProvider.SetIconAlignment(this.tableLayoutPanelLogDetails, (ErrorIconAlignment)resources.GetObject("tableLayoutPanelLogDetails.IconAlignment"));
			this.errorProvider.SetIconPadding(this.tableLayoutPanelLogDetails, (int)resources.GetObject("tableLayoutPanelLogDetails.IconPadding"));
			this.tableLayoutPanelLogDetails.Name = "tableLayoutPanelLogDetails";
			this.helpProvider.SetShowHelp(this.tableLayoutPanelLogDetails, (bool)resources.GetObject("tableLayoutPanelLogDetails.ShowHelp"));

			resources.ApplyResources(this.labelNameValue, "labelNameValue");
			this.errorProvider.SetError(this.labelNameValue, resources.GetString("labelNameValue.Error"));
			this.helpProvider.SetHelpKeyword(this.labelNameValue, resources.GetString("labelNameValue.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelNameValue, (HelpNavigator)resources.GetObject("labelNameValue.HelpNavigator"));
			this.helpProvider.SetHelpString(this.labelNameValue, resources.GetString("labelNameValue.HelpString"));
			this.errorProvider.SetIconAlignment(this.labelNameValue, (ErrorIconAlignment)resources.GetObject("labelNameValue.IconAlignment"));
			this.errorProvider.SetIconPadding(this.labelNameValue, (int)resources.GetObject("labelNameValue.IconPadding"));
			this.labelNameValue.Name = "labelNameValue";
			this.helpProvider.SetShowHelp(this.labelNameValue, (bool)resources.GetObject("labelNameValue.ShowHelp"));

			resources.ApplyResources(this.labelFileName, "labelFileName");
			this.errorProvider.SetError(this.labelFileName, resources.GetString("labelFileName.Error"));
			this.helpProvider.SetHelpKeyword(this.labelFileName, resources.GetString("labelFileName.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelFileName, (HelpNavigator)resources.GetObject("labelFileName.HelpNavigator"));
			this.helpProvider.SetHelpString(this.labelFileName, resources.GetString("labelFileName.HelpString"));
			this.errorProvider.SetIconAlignment(this.labelFileName, (ErrorIconAlignment)resources.GetObject("labelFileName.IconAlignment"));
			this.errorProvider.SetIconPadding(this.labelFileName, (int)resources.GetObject("labelFileName.IconPadding"));
			this.labelFileName.Name = "labelFileName";
			this.helpProvider.SetShowHelp(this.labelFileName, (bool)resources.GetObject("labelFileName.ShowHelp"));

			resources.ApplyResources(this.labelLastWriteValue, "labelLastWriteValue");
			this.errorProvider.SetError(this.labelLastWriteValue, resources.GetString("labelLastWriteValue.Error"));
			this.helpProvider.SetHelpKeyword(this.labelLastWriteValue, resources.GetString("labelLastWriteValue.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelLastWriteValue, (HelpNavigator)resources.GetObject("labelLastWriteValue.HelpNavigator"));
			this.helpProvider.SetHelpString(this.labelLastWriteValue, resources.GetString("labelLastWriteValue.HelpString"));
			this.errorProvider.SetIconAlignment(this.labelLastWriteValue, (ErrorIconAlignment)resources.GetObject("labelLastWriteValue.IconAlignment"));
			this.errorProvider.SetIconPadding(this.labelLastWriteValue, (int)resources.GetObject("labelLastWriteValue.IconPadding"));
			this.labelLastWriteValue.Name = "labelLastWriteValue";
			this.helpProvider.SetShowHelp(this.labelLastWriteValue, (bool)resources.GetObject("labelLastWriteValue.ShowHelp"));

			resources.ApplyResources(this.labelLastWrite, "labelLastWrite");
			this.errorProvider.SetError(this.labelLastWrite, resources.GetString("labelLastWrite.Error"));
			this.helpProvider.SetHelpKeyword(this.labelLastWrite, resources.GetString("labelLastWrite.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelLastWrite, (HelpNavigator)resources.GetObject("labelLastWrite.HelpNavigator"));
			this.helpProvider.SetHelpString(this.labelLastWrite, resources.GetString("labelLastWrite.HelpString"));
			this.errorProvider.SetIconAlignment(this.labelLastWrite, (ErrorIconAlignment)resources.GetObject("labelLastWrite.IconAlignment"));
			this.errorProvider.SetIconPadding(this.labelLastWrite, (int)resources.GetObject("labelLastWrite.IconPadding"));
			this.labelLastWrite.Name = "labelLastWrite";
			this.helpProvider.SetShowHelp(this.labelLastWrite, (bool)resources.GetObject("labelLastWrite.ShowHelp"));

			resources.ApplyResources(this.labelSizeValue, "labelSizeValue");
			this.errorProvider.SetError(this.labelSizeValue, resources.GetString("labelSizeValue.Error"));
			this.helpProvider.SetHelpKeyword(this.labelSizeValue, resources.GetString("labelSizeValue.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelSizeValue, (HelpNavigator)resources.GetObject("labelSizeValue.HelpNavigator"));
			this.helpProvider.SetHelpString(this.labelSizeValue, resources.GetString("labelSizeValue.HelpString"));
			this.errorProvider.SetIconAlignment(this.labelSizeValue, (ErrorIconAlignment)resources.GetObject("labelSizeValue.IconAlignment"));
			this.errorProvider.SetIconPadding(this.labelSizeValue, (int)resources.GetObject("labelSizeValue.IconPadding"));
			this.labelSizeValue.Name = "labelSizeValue";
			this.helpProvider.SetShowHelp(this.labelSizeValue, (bool)resources.GetObject("labelSizeValue.ShowHelp"));

			resources.ApplyResources(this.labelSize, "labelSize");
			this.errorProvider.SetError(this.labelSize, resources.GetString("labelSize.Error"));
			this.helpProvider.SetHelpKeyword(this.labelSize, resources.GetString("labelSize.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelSize, (HelpNavigator)resources.GetObject("labelSize.HelpNavigator"));
			this.helpProvider.SetHelpString(this.labelSize, resources.GetString("labelSize.HelpString"));
			this.errorProvider.SetIconAlignment(this.labelSize, (ErrorIconAlignment)resources.GetObject("labelSize.IconAlignment"));
			this.errorProvider.SetIconPadding(this.labelSize, (int)resources.GetObject("labelSize.IconPadding"));
			this.labelSize.Name = "labelSize";
			this.helpProvider.SetShowHelp(this.labelSize, (bool)resources.GetObject("labelSize.ShowHelp"));

			resources.ApplyResources(this.labelEventsValue, "labelEventsValue");
			this.errorProvider.SetError(this.labelEventsValue, resources.GetString("labelEventsValue.Error"));
			this.helpProvider.SetHelpKeyword(this.labelEventsValue, resources.GetString("labelEventsValue.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelEventsValue, (HelpNavigator)resources.GetObject("labelEventsValue.HelpNavigator"));
			this.helpProvider.SetHelpString(this.labelEventsValue, resources.GetString("labelEventsValue.HelpString"));
			this.errorProvider.SetIconAlignment(this.labelEventsValue, (ErrorIconAlignment)resources.GetObject("labelEventsValue.IconAlignment"));
			this.errorProvider.SetIconPadding(this.labelEventsValue, (int)resources.GetObject("labelEventsValue.IconPadding"));
			this.labelEventsValue.Name = "labelEventsValue";
			this.helpProvider.SetShowHelp(this.labelEventsValue, (bool)resources.GetObject("labelEventsValue.ShowHelp"));

			resources.ApplyResources(this.labelEvents, "labelEvents");
			this.errorProvider.SetError(this.labelEvents, resources.GetString("labelEvents.Error"));
			this.helpProvider.SetHelpKeyword(this.labelEvents, resources.GetString("labelEvents.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelEvents, (HelpNavigator)resources.GetObject("labelEvents.HelpNavigator"));
			this.helpProvider.SetHelpString(this.labelEvents, resources.GetString("labelEvents.HelpString"));
			this.errorProvider.SetIconAlignment(this.labelEvents, (ErrorIconAlignment)resources.GetObject("labelEvents.IconAlignment"));
			this.errorProvider.SetIconPadding(this.labelEvents, (int)resources.GetObject("labelEvents.IconPadding"));
			this.labelEvents.Name = "labelEvents";
			this.helpProvider.SetShowHelp(this.labelEvents, (bool)resources.GetObject("labelEvents.ShowHelp"));

			resources.ApplyResources(this.buttonClearLog, "buttonClearLog");
			this.errorProvider.SetError(this.buttonClearLog, resources.GetString("buttonClearLog.Error"));
			this.helpProvider.SetHelpKeyword(this.buttonClearLog, resources.GetString("buttonClearLog.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.buttonClearLog, (HelpNavigator)resources.GetObject("buttonClearLog.HelpNavigator"));
			this.helpProvider.SetHelpString(this.buttonClearLog, resources.GetString("buttonClearLog.HelpString"));
			this.errorProvider.SetIconAlignment(this.buttonClearLog, (ErrorIconAlignment)resources.GetObject("buttonClearLog.IconAlignment"));
			this.errorProvider.SetIconPadding(this.buttonClearLog, (int)resources.GetObject("buttonClearLog.IconPadding"));
			this.buttonClearLog.Name = "buttonClearLog";
			this.helpProvider.SetShowHelp(this.buttonClearLog, (bool)resources.GetObject("buttonClearLog.ShowHelp"));
			this.buttonClearLog.UseVisualStyleBackColor = true;
			this.buttonClearLog.Click += new EventHandler(this.ButtonClearLogClick);

			resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
			this.errorProvider.SetError(this.buttonBrowse, resources.GetString("buttonBrowse.Error"));
			this.helpProvider.SetHelpKeyword(this.buttonBrowse, resources.GetString("buttonBrowse.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.buttonBrowse, (HelpNavigator)resources.GetObject("buttonBrowse.HelpNavigator"));
			this.helpProvider.SetHelpString(this.buttonBrowse, resources.GetString("buttonBrowse.HelpString"));
			this.errorProvider.SetIconAlignment(this.buttonBrowse, (ErrorIconAlignment)resources.GetObject("buttonBrowse.IconAlignment"));
			this.errorProvider.SetIconPadding(this.buttonBrowse, (int)resources.GetObject("buttonBrowse.IconPadding"));
			this.buttonBrowse.Name = "buttonBrowse";
			this.helpProvider.SetShowHelp(this.buttonBrowse, (bool)resources.GetObject("buttonBrowse.ShowHelp"));
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new EventHandler(this.ButtonBrowseClick);

			resources.ApplyResources(this.labelLogPath, "labelLogPath");
			this.errorProvider.SetError(this.labelLogPath, resources.GetString("labelLogPath.Error"));
			this.helpProvider.SetHelpKeyword(this.labelLogPath, resources.GetString("labelLogPath.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelLogPath, (HelpNavigator)resources.GetObject("labelLogPath.HelpNavigator"));
			this.helpProvider.SetHelpString(this.labelLogPath, resources.GetString("labelLogPath.HelpString"));
			this.errorProvider.SetIconAlignment(this.labelLogPath, (ErrorIconAlignment)resources.GetObject("labelLogPath.IconAlignment"));
			this.errorProvider.SetIconPadding(this.labelLogPath, (int)resources.GetObject("labelLogPath.IconPadding"));
			this.labelLogPath.Name = "labelLogPath";
			this.helpProvider.SetShowHelp(this.labelLogPath, (bool)resources.GetObject("labelLogPath.ShowHelp"));

			resources.ApplyResources(this.textBoxLogPath, "textBoxLogPath");
			this.textBoxLogPath.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.textBoxLogPath.AutoCompleteSource = AutoCompleteSource.FileSystem;
			this.errorProvider.SetError(this.textBoxLogPath, resources.GetString("textBoxLogPath.Error"));
			this.helpProvider.SetHelpKeyword(this.textBoxLogPath, resources.GetString("textBoxLogPath.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.textBoxLogPath, (HelpNavigator)resources.GetObject("textBoxLogPath.HelpNavigator"));
			this.helpProvider.SetHelpString(this.textBoxLogPath, resources.GetString("textBoxLogPath.HelpString"));
			this.errorProvider.SetIconAlignment(this.textBoxLogPath, (ErrorIconAlignment)resources.GetObject("textBoxLogPath.IconAlignment"));
			this.errorProvider.SetIconPadding(this.textBoxLogPath, (int)resources.GetObject("textBoxLogPath.IconPadding"));
			this.textBoxLogPath.Name = "textBoxLogPath";
			this.helpProvider.SetShowHelp(this.textBoxLogPath, (bool)resources.GetObject("textBoxLogPath.ShowHelp"));
			this.textBoxLogPath.Validating += new CancelEventHandler(this.TextBoxLogPathValidating);
			this.textBoxLogPath.Validated += new EventHandler(this.TextBoxLogPathValidated);

			resources.ApplyResources(this.labelFormat, "labelFormat");
			this.errorProvider.SetError(this.labelFormat, resources.GetString("labelFormat.Error"));
			this.helpProvider.SetHelpKeyword(this.labelFormat, resources.GetString("labelFormat.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelFormat, (HelpNavigator)resources.GetObject("labelFormat.HelpNavigator"));
			this.helpProvider.SetHelpString(this.labelFormat, resources.GetString("labelFormat.HelpString"));
			this.errorProvider.SetIconAlignment(this.labelFormat, (ErrorIconAlignment)resources.GetObject("labelFormat.IconAlignment"));
			this.errorProvider.SetIconPadding(this.labelFormat, (int)resources.GetObject("labelFormat.IconPadding"));
			this.labelFormat.Name = "labelFormat";
			this.helpProvider.SetShowHelp(this.labelFormat, (bool)resources.GetObject("labelFormat.ShowHelp"));

			resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
			resources.ApplyResources(this.helpProvider, "helpProvider");
			this.errorProvider.ContainerControl = this;
			resources.ApplyResources(this.errorProvider, "errorProvider");

			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxLogFile);
			this.errorProvider.SetError(this, resources.GetString("$this.Error"));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.errorProvider.SetIconAlignment(this, (ErrorIconAlignment)resources.GetObject("$this.IconAlignment"));
			this.errorProvider.SetIconPadding(this, (int)resources.GetObject("$this.IconPadding"));
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "TextLogSettingsView";
			this.helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
			this.Load += new EventHandler(this.TextLogSettingsViewLoad);
			this.Validating += new CancelEventHandler(this.TextLogSettingsViewValidating);
			this.groupBoxLogFile.ResumeLayout(false);
			this.groupBoxLogFile.PerformLayout();
			this.tableLayoutPanelLogDetails.ResumeLayout(false);
			this.tableLayoutPanelLogDetails.PerformLayout();
			((ISupportInitialize)this.errorProvider).EndInit();
			this.ResumeLayout(false);
		}
	}
}
