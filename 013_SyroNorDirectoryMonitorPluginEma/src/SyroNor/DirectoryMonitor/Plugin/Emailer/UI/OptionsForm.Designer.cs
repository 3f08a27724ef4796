namespace SyroNor.DirectoryMonitor.Plugin.Emailer.UI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class OptionsForm
    {
        private IContainer components;
        private Label labelServer;
        private TextBox textBoxServer;
        private Label labelPort;
        private NumericUpDown numericUpDownPort;
        private CheckBox checkBoxSsl;
        private CheckBox checkBoxCredentials;
        private Label labelUserName;
        private TextBox textBoxUserName;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Label labelFrom;
        private TextBox textBoxFrom;
        private Label labelFromName;
        private TextBox textBoxFromName;
        private Button buttonOk;
        private Button buttonCancel;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsForm));
            labelServer = new Label();
            textBoxServer = new TextBox();
            labelPort = new Label();
            numericUpDownPort = new NumericUpDown();
            checkBoxSsl = new CheckBox();
            checkBoxCredentials = new CheckBox();
            labelUserName = new Label();
            textBoxUserName = new TextBox();
            labelPassword = new Label();
            textBoxPassword = new TextBox();
            labelFrom = new Label();
            textBoxFrom = new TextBox();
            labelFromName = new Label();
            textBoxFromName = new TextBox();
            buttonOk = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            resources.ApplyResources(labelServer, "labelServer");
            Place(labelServer, 12, 15, 100, 20);
            Place(textBoxServer, 115, 12, 250, 20);
            textBoxServer.Name = "textBoxServer";
            resources.ApplyResources(labelPort, "labelPort");
            Place(labelPort, 12, 44, 100, 20);
            numericUpDownPort.Minimum = 1;
            numericUpDownPort.Maximum = 65535;
            numericUpDownPort.Name = "numericUpDownPort";
            Place(numericUpDownPort, 115, 41, 80, 20);
            resources.ApplyResources(checkBoxSsl, "checkBoxSsl");
            checkBoxSsl.Name = "checkBoxSsl";
            Place(checkBoxSsl, 210, 41, 150, 20);
            resources.ApplyResources(checkBoxCredentials, "checkBoxCredentials");
            checkBoxCredentials.Name = "checkBoxCredentials";
            Place(checkBoxCredentials, 115, 70, 250, 20);
            checkBoxCredentials.CheckedChanged += CheckBoxCredentialsCheckedChanged;
            resources.ApplyResources(labelUserName, "labelUserName");
            Place(labelUserName, 12, 99, 100, 20);
            textBoxUserName.Name = "textBoxUserName";
            Place(textBoxUserName, 115, 96, 250, 20);
            resources.ApplyResources(labelPassword, "labelPassword");
            Place(labelPassword, 12, 128, 100, 20);
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.UseSystemPasswordChar = true;
            Place(textBoxPassword, 115, 125, 250, 20);
            resources.ApplyResources(labelFrom, "labelFrom");
            Place(labelFrom, 12, 157, 100, 20);
            textBoxFrom.Name = "textBoxFrom";
            Place(textBoxFrom, 115, 154, 250, 20);
            labelFromName.Text = AssemblyOptions.NAME_OPTIONAL;
            Place(labelFromName, 12, 186, 100, 20);
            textBoxFromName.Name = "textBoxFromName";
            Place(textBoxFromName, 115, 183, 250, 20);
            resources.ApplyResources(buttonOk, "buttonOk");
            buttonOk.Name = "buttonOk";
            Place(buttonOk, 204, 220, 78, 26);
            buttonOk.Click += ButtonOkClick;
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.Name = "buttonCancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            Place(buttonCancel, 288, 220, 78, 26);
            resources.ApplyResources(this, "$this");
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(380, 258);
            Controls.AddRange(new Control[]
            {
                labelServer, textBoxServer, labelPort, numericUpDownPort, checkBoxSsl, checkBoxCredentials, labelUserName, textBoxUserName,
                labelPassword, textBoxPassword, labelFrom, textBoxFrom, labelFromName, textBoxFromName, buttonOk, buttonCancel
            });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "OptionsForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
