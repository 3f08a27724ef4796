using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroNor.DirectoryMonitor.Plugin.Syslog.Properties;

namespace SyroNor.DirectoryMonitor.Plugin.Syslog.UI
{
    partial class SyslogSettingsView
    {
        private IContainer components;
        private GroupBox groupBoxSyslog;
        private CheckBox checkBoxEnable;
        private Label labelFacility;
        private ComboBox comboBoxFacility;
        private Label labelLevel;
        private ComboBox comboBoxLevel;
        private Label labelFormat;
        private TextBox textBoxFormat;
        private Button buttonMacroEditor;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SyslogSettingsView));
            groupBoxSyslog = new GroupBox();
            checkBoxEnable = new CheckBox();
            labelFacility = new Label();
            comboBoxFacility = new ComboBox();
            labelLevel = new Label();
            comboBoxLevel = new ComboBox();
            labelFormat = new Label();
            textBoxFormat = new TextBox();
            buttonMacroEditor = new Button();
            groupBoxSyslog.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxSyslog
            // 
            resources.ApplyResources(groupBoxSyslog, "groupBoxSyslog");
            groupBoxSyslog.Controls.Add(checkBoxEnable);
            groupBoxSyslog.Controls.Add(labelFacility);
            groupBoxSyslog.Controls.Add(comboBoxFacility);
            groupBoxSyslog.Controls.Add(labelLevel);
            groupBoxSyslog.Controls.Add(comboBoxLevel);
            groupBoxSyslog.Controls.Add(labelFormat);
            groupBoxSyslog.Controls.Add(textBoxFormat);
            groupBoxSyslog.Controls.Add(buttonMacroEditor);
            groupBoxSyslog.Location = new Point(3, 3);
            groupBoxSyslog.Size = new Size(424, 144);
            groupBoxSyslog.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxSyslog.Name = "groupBoxSyslog";
            groupBoxSyslog.TabStop = false;
            // 
            // checkBoxEnable
            // 
            resources.ApplyResources(checkBoxEnable, "checkBoxEnable");
            checkBoxEnable.Location = new Point(12, 20);
            checkBoxEnable.Size = new Size(300, 20);
            checkBoxEnable.Name = "checkBoxEnable";
            checkBoxEnable.UseVisualStyleBackColor = true;
            checkBoxEnable.CheckedChanged += CheckBoxEnableCheckedChanged;
            // 
            // labelFacility, comboBoxFacility
            // 
            resources.ApplyResources(labelFacility, "labelFacility");
            labelFacility.Location = new Point(12, 50);
            labelFacility.Size = new Size(90, 20);
            labelFacility.Name = "labelFacility";
            comboBoxFacility.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxFacility.Location = new Point(105, 47);
            comboBoxFacility.Size = new Size(150, 21);
            comboBoxFacility.Name = "comboBoxFacility";
            // 
            // labelLevel, comboBoxLevel
            // 
            resources.ApplyResources(labelLevel, "labelLevel");
            labelLevel.Location = new Point(12, 79);
            labelLevel.Size = new Size(90, 20);
            labelLevel.Name = "labelLevel";
            comboBoxLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLevel.Location = new Point(105, 76);
            comboBoxLevel.Size = new Size(150, 21);
            comboBoxLevel.Name = "comboBoxLevel";
            // 
            // labelFormat, textBoxFormat, buttonMacroEditor
            // 
            resources.ApplyResources(labelFormat, "labelFormat");
            labelFormat.Location = new Point(12, 108);
            labelFormat.Size = new Size(90, 20);
            labelFormat.Name = "labelFormat";
            textBoxFormat.Location = new Point(105, 105);
            textBoxFormat.Size = new Size(275, 20);
            textBoxFormat.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxFormat.Name = "textBoxFormat";
            resources.ApplyResources(buttonMacroEditor, "buttonMacroEditor");
            buttonMacroEditor.Image = Resources.edit;
            buttonMacroEditor.Location = new Point(386, 103);
            buttonMacroEditor.Size = new Size(28, 24);
            buttonMacroEditor.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonMacroEditor.Name = "buttonMacroEditor";
            buttonMacroEditor.UseVisualStyleBackColor = true;
            buttonMacroEditor.Click += ButtonMacroEditorClick;
            // 
            // SyslogSettingsView
            // 
            Controls.Add(groupBoxSyslog);
            Name = "SyslogSettingsView";
            Size = new Size(430, 150);
            groupBoxSyslog.ResumeLayout(false);
            groupBoxSyslog.PerformLayout();
            ResumeLayout(false);
        }
    }
}
