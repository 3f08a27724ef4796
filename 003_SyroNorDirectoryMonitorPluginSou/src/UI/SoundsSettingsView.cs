namespace SyroNor.DirectoryMonitor.Plugin.Sounds.UI
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Core.Plugin.Contracts.Views;
    using SyroNor.DirectoryMonitor.Plugin.Sounds.Properties;
    using SyroNor.Utility;

    /// <summary>
    /// A watched folder's sound settings: whether a sound plays, which file, whether it repeats,
    /// and a button to try it.
    /// </summary>
    public class SoundsSettingsView : UserControl, ISettingsView
    {
        private readonly IMonitoringPluginHost pluginHost;
        private readonly IDictionary<string, object> viewSettings;
        private readonly SoundController soundController = new SoundController();
        private GroupBox groupBoxSound;
        private CheckBox checkBoxEnable;
        private Label labelSoundFile;
        private TextBox textBoxSoundFile;
        private Button buttonBrowse;
        private CheckBox checkBoxLoop;
        private Button buttonTest;
        private Button buttonStop;
        private OpenFileDialog openFileDialog;

        public SoundsSettingsView(IMonitoringPluginHost host, IDictionary<string, object> settings)
        {
            this.InitializeComponent();
            this.pluginHost = host;
            this.viewSettings = settings;
            this.textBoxSoundFile.Text = settings.GetSetting(SoundsPlugin.SettingSoundFile, string.Empty);
            this.checkBoxLoop.Checked = settings.GetSetting(SoundsPlugin.SettingLoop, false);
            this.checkBoxEnable.Checked = settings.GetSetting(SoundsPlugin.SettingEnabled, false);
            this.CheckBoxEnableCheckedChanged(this, EventArgs.Empty);
        }

        public override string Text
        {
            get { return Resources.PLUGIN_NAME; }
        }

        public string PluginName
        {
            get { return "DirectoryMonitor.Plugin.Sounds"; }
        }

        public int FeatureId
        {
            get { return 3; }
        }

        public UserControl GetUserControl()
        {
            return this.IsDisposed ? new SoundsSettingsView(this.pluginHost, this.viewSettings) : this;
        }

        public IDictionary<string, object> GetSettings()
        {
            return new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
                {
                    { SoundsPlugin.SettingEnabled, this.checkBoxEnable.Checked },
                    { SoundsPlugin.SettingSoundFile, this.textBoxSoundFile.Text.Trim() },
                    { SoundsPlugin.SettingLoop, this.checkBoxLoop.Checked }
                };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.soundController.Dispose();
            }

            base.Dispose(disposing);
        }

        private void CheckBoxEnableCheckedChanged(object sender, EventArgs e)
        {
            var enable = this.checkBoxEnable.Checked;
            this.textBoxSoundFile.Enabled = enable;
            this.buttonBrowse.Enabled = enable;
            this.checkBoxLoop.Enabled = enable;
            this.buttonTest.Enabled = enable;
            this.buttonStop.Enabled = enable;
        }

        private void ButtonBrowseClick(object sender, EventArgs e)
        {
            if (File.Exists(this.textBoxSoundFile.Text))
            {
                this.openFileDialog.FileName = this.textBoxSoundFile.Text;
            }

            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxSoundFile.Text = this.openFileDialog.FileName;
            }
        }

        private void ButtonTestClick(object sender, EventArgs e)
        {
            var file = this.textBoxSoundFile.Text.Trim();
            if (!this.soundController.Play(file, this.checkBoxLoop.Checked) && this.pluginHost != null)
            {
                this.pluginHost.ShowMessage(true, string.Format(CultureInfo.CurrentCulture, Resources.MSG_COULD_NOT_PLAY_SOUND, file), Resources.ERROR, HostMessageType.Warning);
            }
        }

        private void ButtonStopClick(object sender, EventArgs e)
        {
            this.soundController.Stop();
        }

        private void InitializeComponent()
        {
            this.groupBoxSound = new GroupBox();
            this.checkBoxEnable = new CheckBox();
            this.labelSoundFile = new Label();
            this.textBoxSoundFile = new TextBox();
            this.buttonBrowse = new Button();
            this.checkBoxLoop = new CheckBox();
            this.buttonTest = new Button();
            this.buttonStop = new Button();
            this.openFileDialog = new OpenFileDialog();
            this.groupBoxSound.SuspendLayout();
            this.SuspendLayout();

            this.groupBoxSound.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxSound.Location = new Point(3, 3);
            this.groupBoxSound.Size = new Size(454, 174);
            this.groupBoxSound.Text = Resources.GROUP_SOUND;
            this.groupBoxSound.Controls.Add(this.checkBoxEnable);
            this.groupBoxSound.Controls.Add(this.labelSoundFile);
            this.groupBoxSound.Controls.Add(this.textBoxSoundFile);
            this.groupBoxSound.Controls.Add(this.buttonBrowse);
            this.groupBoxSound.Controls.Add(this.checkBoxLoop);
            this.groupBoxSound.Controls.Add(this.buttonTest);
            this.groupBoxSound.Controls.Add(this.buttonStop);
            this.groupBoxSound.Name = "groupBoxSound";

            this.checkBoxEnable.Location = new Point(10, 20);
            this.checkBoxEnable.Size = new Size(430, 20);
            this.checkBoxEnable.Text = Resources.ENABLE;
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.checkBoxEnable.CheckedChanged += new EventHandler(this.CheckBoxEnableCheckedChanged);

            this.labelSoundFile.Location = new Point(10, 52);
            this.labelSoundFile.Size = new Size(80, 20);
            this.labelSoundFile.Text = Resources.SOUND_FILE;
            this.labelSoundFile.Name = "labelSoundFile";

            this.textBoxSoundFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxSoundFile.Location = new Point(95, 49);
            this.textBoxSoundFile.Size = new Size(260, 20);
            this.textBoxSoundFile.Name = "textBoxSoundFile";

            this.buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonBrowse.Location = new Point(362, 47);
            this.buttonBrowse.Size = new Size(82, 24);
            this.buttonBrowse.Text = Resources.BROWSE;
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Click += new EventHandler(this.ButtonBrowseClick);

            this.checkBoxLoop.Location = new Point(95, 80);
            this.checkBoxLoop.Size = new Size(345, 20);
            this.checkBoxLoop.Text = Resources.LOOP;
            this.checkBoxLoop.Name = "checkBoxLoop";

            this.buttonTest.Location = new Point(95, 112);
            this.buttonTest.Size = new Size(82, 24);
            this.buttonTest.Text = Resources.TEST;
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Click += new EventHandler(this.ButtonTestClick);

            this.buttonStop.Location = new Point(185, 112);
            this.buttonStop.Size = new Size(82, 24);
            this.buttonStop.Text = Resources.STOP;
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Click += new EventHandler(this.ButtonStopClick);

            this.openFileDialog.Filter = Resources.FILTER;

            this.Controls.Add(this.groupBoxSound);
            this.MinimumSize = new Size(400, 180);
            this.Name = "SoundsSettingsView";
            this.Size = new Size(460, 180);
            this.groupBoxSound.ResumeLayout(false);
            this.groupBoxSound.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
