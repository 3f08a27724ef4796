using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.UI
{
    partial class GrowlOptionsView
    {
        private IContainer components;
        private GroupBox groupBoxServer;
        private Label labelServer;
        private TextBox textBoxServer;
        private Label labelPort;
        private NumericUpDown numericUpDownPort;
        private Label labelPassword;
        private TextBox textBoxPassword;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GrowlOptionsView));
            groupBoxServer = new GroupBox();
            labelServer = new Label();
            textBoxServer = new TextBox();
            labelPort = new Label();
            numericUpDownPort = new NumericUpDown();
            labelPassword = new Label();
            textBoxPassword = new TextBox();
            groupBoxServer.SuspendLayout();
            ((ISupportInitialize)numericUpDownPort).BeginInit();
            SuspendLayout();
            // 
            // groupBoxServer
            // 
            resources.ApplyResources(groupBoxServer, "groupBoxServer");
            groupBoxServer.Controls.Add(labelServer);
            groupBoxServer.Controls.Add(textBoxServer);
            groupBoxServer.Controls.Add(labelPort);
            groupBoxServer.Controls.Add(numericUpDownPort);
            groupBoxServer.Controls.Add(labelPassword);
            groupBoxServer.Controls.Add(textBoxPassword);
            groupBoxServer.Location = new Point(3, 3);
            groupBoxServer.Size = new Size(424, 111);
            groupBoxServer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxServer.Name = "groupBoxServer";
            groupBoxServer.TabStop = false;
            // 
            // labelServer, textBoxServer
            // 
            resources.ApplyResources(labelServer, "labelServer");
            labelServer.Location = new Point(12, 22);
            labelServer.Size = new Size(90, 20);
            labelServer.Name = "labelServer";
            textBoxServer.Location = new Point(105, 19);
            textBoxServer.Size = new Size(300, 20);
            textBoxServer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxServer.Name = "textBoxServer";
            // 
            // labelPort, numericUpDownPort
            // 
            resources.ApplyResources(labelPort, "labelPort");
            labelPort.Location = new Point(12, 51);
            labelPort.Size = new Size(90, 20);
            labelPort.Name = "labelPort";
            numericUpDownPort.Minimum = 1;
            numericUpDownPort.Maximum = 65535;
            numericUpDownPort.Value = Common.GrowlConfig.DefaultPort;
            numericUpDownPort.Location = new Point(105, 48);
            numericUpDownPort.Size = new Size(80, 20);
            numericUpDownPort.Name = "numericUpDownPort";
            // 
            // labelPassword, textBoxPassword
            // 
            resources.ApplyResources(labelPassword, "labelPassword");
            labelPassword.Location = new Point(12, 80);
            labelPassword.Size = new Size(90, 20);
            labelPassword.Name = "labelPassword";
            textBoxPassword.Location = new Point(105, 77);
            textBoxPassword.Size = new Size(200, 20);
            textBoxPassword.UseSystemPasswordChar = true;
            textBoxPassword.Name = "textBoxPassword";
            // 
            // GrowlOptionsView
            // 
            Controls.Add(groupBoxServer);
            Name = "GrowlOptionsView";
            Size = new Size(430, 120);
            groupBoxServer.ResumeLayout(false);
            groupBoxServer.PerformLayout();
            ((ISupportInitialize)numericUpDownPort).EndInit();
            ResumeLayout(false);
        }
    }
}
