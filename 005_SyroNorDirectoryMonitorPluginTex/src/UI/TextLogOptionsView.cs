/*
 * Options page for a text log plugin. The constructor loads three boolean settings into two check
 * boxes and a pair of radio buttons, passing true as each fallback. GetSettings reads the controls
 * back into a new case-insensitive dictionary under the same keys. Choosing normal text disables
 * both check boxes. F1 opens the help provider's namespace.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using SyroNor.Core.Plugin.Contracts.Views;
using SyroNor.Core.Plugin;
using SyroNor.Utility;
using SyroNor.DirectoryMonitor.Common;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog.UI
{
	public class TextLogOptionsView : UserControl, IOptionsView
	{
		private readonly IDictionary<string, object> viewSettings;
		public TextLogOptionsView(IDictionary<string, object> settings)
		{
			InitializeComponent();
			viewSettings = settings;
            // Keeps the namespace set by InitializeComponent when SupportUrl is null.
            helpProvider.HelpNamespace = ProductInfo.SupportUrl ?? helpProvider.HelpNamespace;
            checkBoxColorCode.Checked = settings.GetSetting(LogWindowSettingNames.ColorCodedText, true);
			checkBoxIncludeFileName.Checked = settings.GetSetting(LogWindowSettingNames.IncludeFileName, true);
			radioButtonRichText.Checked = settings.GetSetting(LogWindowSettingNames.DisplayWithColorCodes, true);
			// Rich text starts checked, so loading false changes it and raises CheckedChanged. The
			// check boxes' Enabled state then matches the loaded choice.
			radioButtonNormalText.Checked = !radioButtonRichText.Checked;
		}

        public override string Text
        {
            get { return Properties.Resources.PLUGIN_NAME; }
        }

        public string PluginName
        {
            get { return "SyroNor.DirectoryMonitor.Plugin.TextLog"; }
        }

        public int FeatureId
        {
            get { return (int)ProductFeatures.TextLogOptionsPlugin; }
        }

		public UserControl GetUserControl()
		{
			// A disposed control cannot be shown again, so a new view is built. It is built from
			// the original settings dictionary, not from edits made in the disposed view.
			return this.IsDisposed ? new TextLogOptionsView(viewSettings) : this;
		}

        public IDictionary<string, object> GetSettings()
		{
			// Check box values are saved even while the boxes are disabled by the normal-text
			// choice.
			return new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
				{
					{ LogWindowSettingNames.IncludeFileName, checkBoxIncludeFileName.Checked },
					{ LogWindowSettingNames.ColorCodedText, checkBoxColorCode.Checked },
					{ LogWindowSettingNames.DisplayWithColorCodes, radioButtonRichText.Checked }
				};
		}

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                ExternalProcessHelper.LaunchUrl(helpProvider.HelpNamespace);
                // Returning true marks F1 as handled, so the base class does not process it
                // further.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

		/// <summary>
		/// Wired to both radio buttons; the check boxes apply only to rich text display.
		/// </summary>
		void RadioButtonCheckedChanged(object sender, EventArgs e)
		{
			checkBoxIncludeFileName.Enabled = radioButtonRichText.Checked;
			checkBoxColorCode.Enabled = radioButtonRichText.Checked;
		}

		#region Form Generated Code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextLogOptionsView));
			this.groupBoxLogWindow = new System.Windows.Forms.GroupBox();
			this.checkBoxColorCode = new System.Windows.Forms.CheckBox();
			this.radioButtonNormalText = new System.Windows.Forms.RadioButton();
			this.radioButtonRichText = new System.Windows.Forms.RadioButton();
			this.checkBoxIncludeFileName = new System.Windows.Forms.CheckBox();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.groupBoxLogWindow.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxLogWindow
			// 
			resources.ApplyResources(this.groupBoxLogWindow, "groupBoxLogWindow");
			this.groupBoxLogWindow.Controls.Add(this.checkBoxColorCode);
			this.groupBoxLogWindow.Controls.Add(this.radioButtonNormalText);
			this.groupBoxLogWindow.Controls.Add(this.radioButtonRichText);
			this.groupBoxLogWindow.Controls.Add(this.checkBoxIncludeFileName);
			this.helpProvider.SetHelpKeyword(this.groupBoxLogWindow, resources.GetString("groupBoxLogWindow.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.groupBoxLogWindow, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBoxLogWindow.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.groupBoxLogWindow, resources.GetString("groupBoxLogWindow.HelpString"));
			this.groupBoxLogWindow.Name = "groupBoxLogWindow";
			this.helpProvider.SetShowHelp(this.groupBoxLogWindow, ((bool)(resources.GetObject("groupBoxLogWindow.ShowHelp"))));
			this.groupBoxLogWindow.TabStop = false;
			// 
			// checkBoxColorCode
			// 
			resources.ApplyResources(this.checkBoxColorCode, "checkBoxColorCode");
			this.helpProvider.SetHelpKeyword(this.checkBoxColorCode, resources.GetString("checkBoxColorCode.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.checkBoxColorCode, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("checkBoxColorCode.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.checkBoxColorCode, resources.GetString("checkBoxColorCode.HelpString"));
			this.checkBoxColorCode.Name = "checkBoxColorCode";
			this.helpProvider.SetShowHelp(this.checkBoxColorCode, ((bool)(resources.GetObject("checkBoxColorCode.ShowHelp"))));
			this.checkBoxColorCode.UseVisualStyleBackColor = true;
			// 
			// radioButtonNormalText
			// 
			resources.ApplyResources(this.radioButtonNormalText, "radioButtonNormalText");
			this.helpProvider.SetHelpKeyword(this.radioButtonNormalText, resources.GetString("radioButtonNormalText.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.radioButtonNormalText, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("radioButtonNormalText.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.radioButtonNormalText, resources.GetString("radioButtonNormalText.HelpString"));
			this.radioButtonNormalText.Name = "radioButtonNormalText";
			this.helpProvider.SetShowHelp(this.radioButtonNormalText, ((bool)(resources.GetObject("radioButtonNormalText.ShowHelp"))));
			this.radioButtonNormalText.UseVisualStyleBackColor = true;
			this.radioButtonNormalText.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
			// 
			// radioButtonRichText
			// 
			resources.ApplyResources(this.radioButtonRichText, "radioButtonRichText");
			this.radioButtonRichText.Checked = true;
			this.helpProvider.SetHelpKeyword(this.radioButtonRichText, resources.GetString("radioButtonRichText.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.radioButtonRichText, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("radioButtonRichText.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.radioButtonRichText, resources.GetString("radioButtonRichText.HelpString"));
			this.radioButtonRichText.Name = "radioButtonRichText";
			this.helpProvider.SetShowHelp(this.radioButtonRichText, ((bool)(resources.GetObject("radioButtonRichText.ShowHelp"))));
			this.radioButtonRichText.TabStop = true;
			this.radioButtonRichText.UseVisualStyleBackColor = true;
			this.radioButtonRichText.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
			// 
			// checkBoxIncludeFileName
			// 
			resources.ApplyResources(this.checkBoxIncludeFileName, "checkBoxIncludeFileName");
			this.helpProvider.SetHelpKeyword(this.checkBoxIncludeFileName, resources.GetString("checkBoxIncludeFileName.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.checkBoxIncludeFileName, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("checkBoxIncludeFileName.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.checkBoxIncludeFileName, resources.GetString("checkBoxIncludeFileName.HelpString"));
			this.checkBoxIncludeFileName.Name = "checkBoxIncludeFileName";
			this.helpProvider.SetShowHelp(this.checkBoxIncludeFileName, ((bool)(resources.GetObject("checkBoxIncludeFileName.ShowHelp"))));
			this.checkBoxIncludeFileName.UseVisualStyleBackColor = true;
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// TextLogOptionsView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxLogWindow);
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.MinimumSize = new System.Drawing.Size(218, 195);
			this.Name = "TextLogOptionsView";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.groupBoxLogWindow.ResumeLayout(false);
			this.groupBoxLogWindow.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion Form Generated Code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxLogWindow;
		private System.Windows.Forms.CheckBox checkBoxIncludeFileName;
		private System.Windows.Forms.RadioButton radioButtonNormalText;
		private System.Windows.Forms.RadioButton radioButtonRichText;
		private System.Windows.Forms.CheckBox checkBoxColorCode;
		private HelpProvider helpProvider;
	}
}
