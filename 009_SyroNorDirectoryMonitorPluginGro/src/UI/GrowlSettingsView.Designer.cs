using System.ComponentModel;
using System.Windows.Forms;
using SyroNor.DirectoryMonitor.Plugin.Growl.Properties;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.UI
{
    partial class GrowlSettingsView
    {
        private IContainer components;
        private GroupBox groupBoxSound;
        private CheckBox checkBoxEnable;
        private Button buttonUnlock;
        private HelpProvider helpProvider;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GrowlSettingsView));
            groupBoxSound = new System.Windows.Forms.GroupBox();
            buttonUnlock = new System.Windows.Forms.Button();
            checkBoxEnable = new System.Windows.Forms.CheckBox();
            helpProvider = new System.Windows.Forms.HelpProvider();
            groupBoxSound.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxSound
            // 
            resources.ApplyResources(groupBoxSound, "groupBoxSound");
            groupBoxSound.Controls.Add(buttonUnlock);
            groupBoxSound.Controls.Add(checkBoxEnable);
            helpProvider.SetHelpKeyword(groupBoxSound, resources.GetString("groupBoxSound.HelpKeyword"));
            helpProvider.SetHelpNavigator(groupBoxSound, (System.Windows.Forms.HelpNavigator)resources.GetObject("groupBoxSound.HelpNavigator"));
            helpProvider.SetHelpString(groupBoxSound, resources.GetString("groupBoxSound.HelpString"));
            groupBoxSound.Name = "groupBoxSound";
            helpProvider.SetShowHelp(groupBoxSound, (bool)resources.GetObject("groupBoxSound.ShowHelp"));
            groupBoxSound.TabStop = false;
            // 
            // buttonUnlock
            // 
            resources.ApplyResources(buttonUnlock, "buttonUnlock");
            helpProvider.SetHelpKeyword(buttonUnlock, resources.GetString("buttonUnlock.HelpKeyword"));
            helpProvider.SetHelpNavigator(buttonUnlock, (System.Windows.Forms.HelpNavigator)resources.GetObject("buttonUnlock.HelpNavigator"));
            helpProvider.SetHelpString(buttonUnlock, resources.GetString("buttonUnlock.HelpString"));
            buttonUnlock.Image = Resources.lock_open;
            buttonUnlock.Name = "buttonUnlock";
            helpProvider.SetShowHelp(buttonUnlock, (bool)resources.GetObject("buttonUnlock.ShowHelp"));
            buttonUnlock.UseVisualStyleBackColor = true;
            buttonUnlock.Click += ButtonUnlockClick;
            // 
            // checkBoxEnable
            // 
            resources.ApplyResources(checkBoxEnable, "checkBoxEnable");
            helpProvider.SetHelpKeyword(checkBoxEnable, resources.GetString("checkBoxEnable.HelpKeyword"));
            helpProvider.SetHelpNavigator(checkBoxEnable, (System.Windows.Forms.HelpNavigator)resources.GetObject("checkBoxEnable.HelpNavigator"));
            helpProvider.SetHelpString(checkBoxEnable, resources.GetString("checkBoxEnable.HelpString"));
            checkBoxEnable.Name = "checkBoxEnable";
            helpProvider.SetShowHelp(checkBoxEnable, (bool)resources.GetObject("checkBoxEnable.ShowHelp"));
            checkBoxEnable.UseVisualStyleBackColor = true;
            // 
            // helpProvider
            // 
            resources.ApplyResources(helpProvider, "helpProvider");
            // 
            // GrowlSettingsView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Controls.Add(groupBoxSound);
            helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            helpProvider.SetHelpNavigator(this, (System.Windows.Forms.HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            Name = "GrowlSettingsView";
            helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            Load += GrowlSettingsViewLoad;
            groupBoxSound.ResumeLayout(false);
            groupBoxSound.PerformLayout();
            ResumeLayout(false);
        }
    }
}
