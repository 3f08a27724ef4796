namespace SyroNor.DirectoryMonitor.Plugin.Emailer.UI
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Edits the e-mail server. OK checks the entries and writes them back into the settings it
    /// was given.
    /// </summary>
    public partial class OptionsForm : Form
    {
        private readonly EmailerServerSettings server;

        public OptionsForm(EmailerServerSettings server)
        {
            InitializeComponent();
            this.server = server;
            textBoxServer.Text = server.Server;
            numericUpDownPort.Value = Math.Max(1, Math.Min(65535, server.Port));
            checkBoxSsl.Checked = server.EnableSsl;
            checkBoxCredentials.Checked = server.UseCredentials;
            textBoxUserName.Text = server.UserName;
            textBoxPassword.Text = server.Password;
            textBoxFrom.Text = server.FromAddress;
            textBoxFromName.Text = server.FromName;
            CheckBoxCredentialsCheckedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The first entry that is wrong, as the message to show; null when all are right.
        /// </summary>
        private string Validate(out Control control)
        {
            control = textBoxServer;
            if (textBoxServer.Text.Trim().Length == 0)
            {
                return AssemblyOptions.MSG_SERVER_REQUIRED;
            }

            control = textBoxUserName;
            if (checkBoxCredentials.Checked && textBoxUserName.Text.Trim().Length == 0)
            {
                return AssemblyOptions.MSG_USERNAME_REQUIRED;
            }

            control = textBoxFrom;
            string from = textBoxFrom.Text.Trim().Length > 0 ? textBoxFrom.Text : textBoxUserName.Text;
            if (EmailerServerSettings.FindInvalidAddress(new[] { from.Trim().Length == 0 ? "?" : from }) > 0)
            {
                return AssemblyOptions.MSG_INVALID_EMAIL_ADDRESS.Replace("<%index%>", "1");
            }

            return null;
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            Control control;
            string error = Validate(out control);
            if (error != null)
            {
                MessageBox.Show(this, error, AssemblyOptions.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                control.Focus();
                return;
            }

            server.Server = textBoxServer.Text.Trim();
            server.Port = (int)numericUpDownPort.Value;
            server.EnableSsl = checkBoxSsl.Checked;
            server.UseCredentials = checkBoxCredentials.Checked;
            server.UserName = textBoxUserName.Text.Trim();
            server.Password = textBoxPassword.Text;
            server.FromAddress = textBoxFrom.Text.Trim();
            server.FromName = textBoxFromName.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CheckBoxCredentialsCheckedChanged(object sender, EventArgs e)
        {
            textBoxUserName.Enabled = textBoxPassword.Enabled = checkBoxCredentials.Checked;
        }
    }
}
