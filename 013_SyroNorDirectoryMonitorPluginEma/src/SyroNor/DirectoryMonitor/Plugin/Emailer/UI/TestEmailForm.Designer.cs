namespace SyroNor.DirectoryMonitor.Plugin.Emailer.UI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class TestEmailForm
    {
        private IContainer components;
        private Label labelTo;
        private TextBox textBoxTo;
        private Button buttonSend;
        private Button buttonClose;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TestEmailForm));
            labelTo = new Label();
            textBoxTo = new TextBox();
            buttonSend = new Button();
            buttonClose = new Button();
            SuspendLayout();
            resources.ApplyResources(labelTo, "labelTo");
            labelTo.Location = new Point(12, 15);
            labelTo.Size = new Size(60, 20);
            textBoxTo.Name = "textBoxTo";
            textBoxTo.Location = new Point(75, 12);
            textBoxTo.Size = new Size(290, 20);
            resources.ApplyResources(buttonSend, "buttonSend");
            buttonSend.Name = "buttonSend";
            buttonSend.Location = new Point(204, 45);
            buttonSend.Size = new Size(78, 26);
            buttonSend.Click += ButtonSendClick;
            resources.ApplyResources(buttonClose, "buttonClose");
            buttonClose.Name = "buttonClose";
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.Location = new Point(288, 45);
            buttonClose.Size = new Size(78, 26);
            resources.ApplyResources(this, "$this");
            AcceptButton = buttonSend;
            CancelButton = buttonClose;
            ClientSize = new Size(380, 82);
            Controls.AddRange(new Control[] { labelTo, textBoxTo, buttonSend, buttonClose });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "TestEmailForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
