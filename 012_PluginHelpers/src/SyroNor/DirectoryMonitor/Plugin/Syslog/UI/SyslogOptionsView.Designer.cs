using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyroNor.DirectoryMonitor.Plugin.Syslog.UI
{
    partial class SyslogOptionsView
    {
        private IContainer components;
        private GroupBox groupBoxServer;
        private Label labelServer;
        private TextBox textBoxServer;
        private Label labelPort;
        private NumericUpDown numericUpDownPort;
        private Label labelProtocol;
        private ComboBox comboBoxProtocol;
        private Label labelHeader;
        private ComboBox comboBoxHeader;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SyslogOptionsView));
            groupBoxServer = new GroupBox();
            labelServer = new Label();
            textBoxServer = new TextBox();
            labelPort = new Label();
            numericUpDownPort = new NumericUpDown();
            labelProtocol = new Label();
            comboBoxProtocol = new ComboBox();
            labelHeader = new Label();
            comboBoxHeader = new ComboBox();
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
            groupBoxServer.Controls.Add(labelProtocol);
            groupBoxServer.Controls.Add(comboBoxProtocol);
            groupBoxServer.Controls.Add(labelHeader);
            groupBoxServer.Controls.Add(comboBoxHeader);
            groupBoxServer.Location = new Point(3, 3);
            groupBoxServer.Size = new Size(424, 140);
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
            numericUpDownPort.Value = SyslogServerSettings.DefaultUdpPort;
            numericUpDownPort.Location = new Point(105, 48);
            numericUpDownPort.Size = new Size(80, 20);
            numericUpDownPort.Name = "numericUpDownPort";
            // 
            // labelProtocol, comboBoxProtocol
            // 
            resources.ApplyResources(labelProtocol, "labelProtocol");
            labelProtocol.Location = new Point(12, 80);
            labelProtocol.Size = new Size(90, 20);
            labelProtocol.Name = "labelProtocol";
            comboBoxProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxProtocol.Items.AddRange(new object[] { "UDP", "TCP", "TLS" });
            comboBoxProtocol.Location = new Point(105, 77);
            comboBoxProtocol.Size = new Size(120, 21);
            comboBoxProtocol.Name = "comboBoxProtocol";
            // 
            // labelHeader, comboBoxHeader
            // 
            resources.ApplyResources(labelHeader, "labelHeader");
            labelHeader.Location = new Point(12, 109);
            labelHeader.Size = new Size(90, 20);
            labelHeader.Name = "labelHeader";
            comboBoxHeader.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxHeader.Items.AddRange(new object[] { "RFC 3164", "RFC 5424" });
            comboBoxHeader.Location = new Point(105, 106);
            comboBoxHeader.Size = new Size(120, 21);
            comboBoxHeader.Name = "comboBoxHeader";
            // 
            // SyslogOptionsView
            // 
            Controls.Add(groupBoxServer);
            Name = "SyslogOptionsView";
            Size = new Size(430, 150);
            groupBoxServer.ResumeLayout(false);
            groupBoxServer.PerformLayout();
            ((ISupportInitialize)numericUpDownPort).EndInit();
            ResumeLayout(false);
        }
    }
}
