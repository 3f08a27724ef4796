namespace SyroNor.DirectoryMonitor.Plugin.Emailer.UI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class EmailerSettingsView
    {
        private IContainer components;
        private GroupBox groupBoxEmail;
        private CheckBox checkBoxEnable;
        private Label labelTo;
        private TextBox textBoxTo;
        private Label labelSubject;
        private TextBox textBoxSubject;
        private Button buttonSubjectMacros;
        private Label labelMessage;
        private TextBox textBoxMessage;
        private Button buttonMessageMacros;
        private CheckBox checkBoxAttach;
        private CheckBox checkBoxHtml;
        private Label labelRule;
        private ComboBox comboBoxRule;
        private Label labelEvents;
        private NumericUpDown numericUpDownEvents;
        private Label labelMinutes;
        private NumericUpDown numericUpDownMinutes;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EmailerSettingsView));
            groupBoxEmail = new GroupBox();
            checkBoxEnable = new CheckBox();
            labelTo = new Label();
            textBoxTo = new TextBox();
            labelSubject = new Label();
            textBoxSubject = new TextBox();
            buttonSubjectMacros = new Button();
            labelMessage = new Label();
            textBoxMessage = new TextBox();
            buttonMessageMacros = new Button();
            checkBoxAttach = new CheckBox();
            checkBoxHtml = new CheckBox();
            labelRule = new Label();
            comboBoxRule = new ComboBox();
            labelEvents = new Label();
            numericUpDownEvents = new NumericUpDown();
            labelMinutes = new Label();
            numericUpDownMinutes = new NumericUpDown();
            groupBoxEmail.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxEmail
            // 
            resources.ApplyResources(groupBoxEmail, "groupBoxEmail");
            groupBoxEmail.Name = "groupBoxEmail";
            groupBoxEmail.TabStop = false;
            Place(groupBoxEmail, 3, 3, 424, 268);
            groupBoxEmail.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxEmail.Controls.AddRange(new Control[]
            {
                checkBoxEnable, labelTo, textBoxTo, labelSubject, textBoxSubject, buttonSubjectMacros, labelMessage, textBoxMessage,
                buttonMessageMacros, checkBoxAttach, checkBoxHtml, labelRule, comboBoxRule, labelEvents, numericUpDownEvents,
                labelMinutes, numericUpDownMinutes
            });
            // 
            // checkBoxEnable
            // 
            resources.ApplyResources(checkBoxEnable, "checkBoxEnable");
            checkBoxEnable.Name = "checkBoxEnable";
            Place(checkBoxEnable, 12, 20, 300, 20);
            checkBoxEnable.CheckedChanged += CheckBoxEnableCheckedChanged;
            // 
            // addresses, subject and message
            // 
            resources.ApplyResources(labelTo, "labelTo");
            labelTo.Name = "labelTo";
            Place(labelTo, 12, 49, 80, 20);
            textBoxTo.Name = "textBoxTo";
            Place(textBoxTo, 95, 46, 285, 20);
            textBoxTo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            resources.ApplyResources(labelSubject, "labelSubject");
            labelSubject.Name = "labelSubject";
            Place(labelSubject, 12, 78, 80, 20);
            textBoxSubject.Name = "textBoxSubject";
            Place(textBoxSubject, 95, 75, 285, 20);
            textBoxSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            resources.ApplyResources(buttonSubjectMacros, "buttonSubjectMacros");
            buttonSubjectMacros.Image = new Bitmap(16, 16);
            buttonSubjectMacros.Name = "buttonSubjectMacros";
            Place(buttonSubjectMacros, 386, 73, 28, 24);
            buttonSubjectMacros.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonSubjectMacros.Click += ButtonSubjectMacrosClick;
            resources.ApplyResources(labelMessage, "labelMessage");
            labelMessage.Name = "labelMessage";
            Place(labelMessage, 12, 107, 80, 20);
            textBoxMessage.Name = "textBoxMessage";
            textBoxMessage.Multiline = true;
            textBoxMessage.ScrollBars = ScrollBars.Vertical;
            Place(textBoxMessage, 95, 104, 285, 60);
            textBoxMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            resources.ApplyResources(buttonMessageMacros, "buttonMessageMacros");
            buttonMessageMacros.Image = new Bitmap(16, 16);
            buttonMessageMacros.Name = "buttonMessageMacros";
            Place(buttonMessageMacros, 386, 102, 28, 24);
            buttonMessageMacros.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonMessageMacros.Click += ButtonMessageMacrosClick;
            resources.ApplyResources(checkBoxAttach, "checkBoxAttach");
            checkBoxAttach.Name = "checkBoxAttach";
            Place(checkBoxAttach, 95, 172, 150, 20);
            resources.ApplyResources(checkBoxHtml, "checkBoxHtml");
            checkBoxHtml.Name = "checkBoxHtml";
            Place(checkBoxHtml, 250, 172, 150, 20);
            // 
            // sending rule
            // 
            resources.ApplyResources(labelRule, "labelRule");
            labelRule.Name = "labelRule";
            Place(labelRule, 12, 205, 80, 20);
            comboBoxRule.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxRule.Name = "comboBoxRule";
            Place(comboBoxRule, 95, 202, 150, 21);
            resources.ApplyResources(labelEvents, "labelEvents");
            labelEvents.Name = "labelEvents";
            Place(labelEvents, 12, 236, 80, 20);
            numericUpDownEvents.Name = "numericUpDownEvents";
            numericUpDownEvents.Minimum = 1;
            numericUpDownEvents.Maximum = 10000;
            Place(numericUpDownEvents, 95, 233, 80, 20);
            resources.ApplyResources(labelMinutes, "labelMinutes");
            labelMinutes.Name = "labelMinutes";
            Place(labelMinutes, 12, 236, 80, 20);
            numericUpDownMinutes.Name = "numericUpDownMinutes";
            numericUpDownMinutes.DecimalPlaces = 2;
            numericUpDownMinutes.Increment = 1;
            Place(numericUpDownMinutes, 95, 233, 80, 20);
            // 
            // EmailerSettingsView
            // 
            Controls.Add(groupBoxEmail);
            Name = "EmailerSettingsView";
            Size = new Size(430, 276);
            groupBoxEmail.ResumeLayout(false);
            groupBoxEmail.PerformLayout();
            ResumeLayout(false);
        }
    }
}
