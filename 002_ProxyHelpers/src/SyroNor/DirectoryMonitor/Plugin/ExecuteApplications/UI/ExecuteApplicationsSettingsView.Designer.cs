namespace SyroNor.DirectoryMonitor.Plugin.ExecuteApplications.UI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class ExecuteApplicationsSettingsView
    {
        private IContainer components;
        private ComponentResourceManager resources;
        private GroupBox groupBoxExecute;
        private CheckBox checkBoxEnable;
        private Label labelExecuteFile;
        private TextBox textBoxExecuteFile;
        private Button buttonBrowse;
        private Label labelParameters;
        private TextBox textBoxParameters;
        private Button buttonMacroEditor;
        private CheckBox checkBoxSilent;
        private CheckBox checkBoxSequential;
        private Label labelDelay;
        private NumericUpDown numericUpDownDelay;
        private Label labelCount;
        private NumericUpDown numericUpDownCount;
        private Label labelTimeout;
        private NumericUpDown numericUpDownTimeout;
        private Label labelInactivity;
        private NumericUpDown numericUpDownInactivity;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private static void Place(Control control, int x, int y, int width, int height)
        {
            control.Location = new Point(x, y);
            control.Size = new Size(width, height);
        }

        private void InitializeComponent()
        {
            resources = new ComponentResourceManager(typeof(ExecuteApplicationsSettingsView));
            groupBoxExecute = new GroupBox();
            checkBoxEnable = new CheckBox();
            labelExecuteFile = new Label();
            textBoxExecuteFile = new TextBox();
            buttonBrowse = new Button();
            labelParameters = new Label();
            textBoxParameters = new TextBox();
            buttonMacroEditor = new Button();
            checkBoxSilent = new CheckBox();
            checkBoxSequential = new CheckBox();
            labelDelay = new Label();
            numericUpDownDelay = new NumericUpDown();
            labelCount = new Label();
            numericUpDownCount = new NumericUpDown();
            labelTimeout = new Label();
            numericUpDownTimeout = new NumericUpDown();
            labelInactivity = new Label();
            numericUpDownInactivity = new NumericUpDown();
            groupBoxExecute.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxExecute
            // 
            resources.ApplyResources(groupBoxExecute, "groupBoxExecute");
            groupBoxExecute.Name = "groupBoxExecute";
            groupBoxExecute.TabStop = false;
            Place(groupBoxExecute, 3, 3, 424, 244);
            groupBoxExecute.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxExecute.Controls.AddRange(new Control[]
            {
                checkBoxEnable, labelExecuteFile, textBoxExecuteFile, buttonBrowse, labelParameters, textBoxParameters, buttonMacroEditor,
                checkBoxSilent, checkBoxSequential, labelDelay, numericUpDownDelay, labelCount, numericUpDownCount,
                labelTimeout, numericUpDownTimeout, labelInactivity, numericUpDownInactivity
            });
            // 
            // checkBoxEnable
            // 
            resources.ApplyResources(checkBoxEnable, "checkBoxEnable");
            checkBoxEnable.Name = "checkBoxEnable";
            Place(checkBoxEnable, 12, 20, 300, 20);
            checkBoxEnable.CheckedChanged += CheckBoxEnableCheckedChanged;
            // 
            // program and parameters
            // 
            resources.ApplyResources(labelExecuteFile, "labelExecuteFile");
            labelExecuteFile.Name = "labelExecuteFile";
            Place(labelExecuteFile, 12, 49, 90, 20);
            textBoxExecuteFile.Name = "textBoxExecuteFile";
            Place(textBoxExecuteFile, 105, 46, 275, 20);
            textBoxExecuteFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            resources.ApplyResources(buttonBrowse, "buttonBrowse");
            buttonBrowse.Name = "buttonBrowse";
            Place(buttonBrowse, 386, 44, 28, 24);
            buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonBrowse.Click += ButtonBrowseClick;
            resources.ApplyResources(labelParameters, "labelParameters");
            labelParameters.Name = "labelParameters";
            Place(labelParameters, 12, 78, 90, 20);
            textBoxParameters.Name = "textBoxParameters";
            Place(textBoxParameters, 105, 75, 275, 20);
            textBoxParameters.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            resources.ApplyResources(buttonMacroEditor, "buttonMacroEditor");
            buttonMacroEditor.Image = new Bitmap(16, 16);
            buttonMacroEditor.Name = "buttonMacroEditor";
            Place(buttonMacroEditor, 386, 73, 28, 24);
            buttonMacroEditor.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonMacroEditor.Click += ButtonMacroEditorClick;
            // 
            // run options
            // 
            resources.ApplyResources(checkBoxSilent, "checkBoxSilent");
            checkBoxSilent.Name = "checkBoxSilent";
            Place(checkBoxSilent, 12, 104, 200, 20);
            resources.ApplyResources(checkBoxSequential, "checkBoxSequential");
            checkBoxSequential.Name = "checkBoxSequential";
            Place(checkBoxSequential, 215, 104, 200, 20);
            resources.ApplyResources(labelDelay, "labelDelay");
            labelDelay.Name = "labelDelay";
            Place(labelDelay, 12, 136, 150, 20);
            numericUpDownDelay.Name = "numericUpDownDelay";
            numericUpDownDelay.Maximum = short.MaxValue;
            Place(numericUpDownDelay, 165, 133, 80, 20);
            resources.ApplyResources(labelCount, "labelCount");
            labelCount.Name = "labelCount";
            Place(labelCount, 12, 163, 150, 20);
            numericUpDownCount.Name = "numericUpDownCount";
            numericUpDownCount.Minimum = 1;
            numericUpDownCount.Maximum = short.MaxValue;
            Place(numericUpDownCount, 165, 160, 80, 20);
            resources.ApplyResources(labelTimeout, "labelTimeout");
            labelTimeout.Name = "labelTimeout";
            Place(labelTimeout, 12, 190, 150, 20);
            numericUpDownTimeout.Name = "numericUpDownTimeout";
            numericUpDownTimeout.Maximum = short.MaxValue;
            Place(numericUpDownTimeout, 165, 187, 80, 20);
            resources.ApplyResources(labelInactivity, "labelInactivity");
            labelInactivity.Name = "labelInactivity";
            Place(labelInactivity, 12, 217, 150, 20);
            numericUpDownInactivity.Name = "numericUpDownInactivity";
            numericUpDownInactivity.Maximum = 86400;
            Place(numericUpDownInactivity, 165, 214, 80, 20);
            // 
            // ExecuteApplicationsSettingsView
            // 
            Controls.Add(groupBoxExecute);
            Name = "ExecuteApplicationsSettingsView";
            Size = new Size(430, 252);
            groupBoxExecute.ResumeLayout(false);
            groupBoxExecute.PerformLayout();
            ResumeLayout(false);
        }
    }
}
