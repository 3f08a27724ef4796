namespace SyroNor.DirectoryMonitor.Plugin.Emailer.UI
{
    using System;
    using System.Net.Mail;
    using System.Reflection;
    using System.Windows.Forms;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.DirectoryMonitor.Common;

    /// <summary>
    /// Sends the test e-mail through the server and reports success or the error.
    /// </summary>
    public partial class TestEmailForm : Form
    {
        private readonly IMonitoringPluginHost pluginHost;

        private readonly EmailerServerSettings server;

        public TestEmailForm(IMonitoringPluginHost host, EmailerServerSettings server)
        {
            InitializeComponent();
            pluginHost = host;
            this.server = server;
            textBoxTo.Text = server.FromAddress;
        }

        /// <summary>
        /// Sends EMAIL_TEST_SUBJECT and EMAIL_TEST_MESSAGE (with the program's name and version)
        /// to the address.
        /// </summary>
        internal static void SendTestEmail(EmailerServerSettings server, string to)
        {
            Assembly program = Assembly.GetEntryAssembly() ?? typeof(TestEmailForm).Assembly;
            string text = AssemblyOptions.EMAIL_TEST_MESSAGE
                .Replace("<%Application Name%>", ProductInfo.ProductName)
                .Replace("<%Version%>", program.GetName().Version.ToString());
            using (var mail = new MailMessage())
            {
                mail.To.Add(to);
                mail.Subject = AssemblyOptions.EMAIL_TEST_SUBJECT;
                mail.Body = text;
                server.Send(mail);
            }
        }

        private void ButtonSendClick(object sender, EventArgs e)
        {
            string[] addresses = EmailerServerSettings.SplitAddresses(textBoxTo.Text);
            int invalid = EmailerServerSettings.FindInvalidAddress(addresses);
            if (addresses.Length == 0 || invalid > 0)
            {
                Report(addresses.Length == 0 ? AssemblyOptions.MSG_TO_ADDRESS_REQUIRED : AssemblyOptions.MSG_INVALID_EMAIL_ADDRESS.Replace("<%index%>", invalid.ToString()), AssemblyOptions.ERROR, HostMessageType.Error);
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                SendTestEmail(server, String.Join(",", addresses));
                Report(AssemblyOptions.MSG_EMAIL_SUCCESSFUL, AssemblyOptions.SUCCESS, HostMessageType.Info);
            }
            catch (Exception ex)
            {
                Report(ex.InnerException != null ? ex.Message + Environment.NewLine + ex.InnerException.Message : ex.Message, AssemblyOptions.ERROR, HostMessageType.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void Report(string text, string title, HostMessageType type)
        {
            if (pluginHost != null)
            {
                pluginHost.ShowMessage(true, text, title, type);
            }
            else
            {
                MessageBox.Show(this, text, title, MessageBoxButtons.OK, type == HostMessageType.Error ? MessageBoxIcon.Error : MessageBoxIcon.Information);
            }
        }
    }
}
