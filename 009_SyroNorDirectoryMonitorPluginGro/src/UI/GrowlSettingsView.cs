/*
 * Settings page for this plugin, holding one enable checkbox. The constructor seeds the checkbox
 * from the host's settings dictionary, and GetSettings returns its state under
 * Common.GrowlConfig.EnabledKey. On load and on each unlock click, LockUnlock checks the license
 * file: when the feature is unlocked, the checkbox is enabled and the unlock button is hidden.
 * Pressing F1 opens the help namespace URL.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.Core.Plugin.Contracts.Views;
using SyroNor.DirectoryMonitor.Common;
using SyroNor.DirectoryMonitor.Plugin.Growl.Properties;
using SyroNor.Utility;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.UI
{
    public partial class GrowlSettingsView : UserControl, ISettingsView, IPlugin
    {
        private readonly IMonitoringPluginHost pluginHost;

        private readonly IDictionary<string, object> viewSettings;

        public GrowlSettingsView(IMonitoringPluginHost host, IDictionary<string, object> settings)
        {
            InitializeComponent();
            // If ProductInfo.SupportUrl is null, the namespace set by the designer is kept, and F1
            // launches whichever value ends up here.
            helpProvider.HelpNamespace = ProductInfo.SupportUrl ?? helpProvider.HelpNamespace;
            pluginHost = host;
            viewSettings = settings;
            checkBoxEnable.Checked = settings.GetSetting(Common.GrowlConfig.EnabledKey, Common.GrowlConfig.Enabled);
        }

        public override string Text
        {
            get
            {
                return Resources.PLUGIN_NAME;
            }
        }

        public string PluginName
        {
            get
            {
                return "DirectoryMonitor.Plugin.Growl";
            }
        }

        public int FeatureId
        {
            get
            {
                return Feature.GrowlPlugin;
            }
        }

        public UserControl GetUserControl()
        {
            if (IsDisposed)
            {
                // A disposed control cannot be shown again, so a new view is built from the same
                // host and dictionary; its checkbox reflects those settings, not edits left
                // unsaved in the old view.
                return new GrowlSettingsView(pluginHost, viewSettings);
            }

            return this;
        }

        public IDictionary<string, object> GetSettings()
        {
            IDictionary<string, object> retVal = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            // The checked state is stored even while the checkbox is disabled because the feature
            // is locked.
            retVal.Add(Common.GrowlConfig.EnabledKey, checkBoxEnable.Checked);

            // The warning shows only when the feature is unlocked, the box is checked and
            // Common.GrowlConfig.Enabled is false.
            if (checkBoxEnable.Enabled)
            {
                if (checkBoxEnable.Checked)
                {
                    if (!Common.GrowlConfig.Enabled)
                    {
                        pluginHost.ShowMessage(VisualStudioHelper.InVS(), Resources.MSG_GROWL_NOT_CONFIGURED, Resources.WARNING, HostMessageType.Warning);
                    }
                }
            }

            return retVal;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                ExternalProcessHelper.LaunchUrl(helpProvider.HelpNamespace);
                // Returning true marks F1 as handled, so base key processing does not also act on
                // it.
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private bool LockUnlock()
        {
            bool isUnlocked = LicenseChecker.VerifyLicenseFile(PathHelper.UnlockKeysFile, PluginName, FeatureId);
            buttonUnlock.Visible = !isUnlocked;
            checkBoxEnable.Enabled = isUnlocked;
            return isUnlocked;
        }

        private void GrowlSettingsViewLoad(object sender, EventArgs e)
        {
            bool notUsed = LockUnlock();
        }

        private void ButtonUnlockClick(object sender, EventArgs e)
        {
            if (!LockUnlock())
            {
                pluginHost.ShowUnlockDialog(PluginName, FeatureId);
                // Checks the license file again after the dialog call so the controls match its
                // state at that point.
                bool notUsed = LockUnlock();
            }
        }
    }
}
