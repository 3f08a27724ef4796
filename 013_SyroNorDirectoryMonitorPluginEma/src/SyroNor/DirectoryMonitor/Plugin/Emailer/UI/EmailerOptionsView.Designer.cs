namespace SyroNor.DirectoryMonitor.Plugin.Emailer.UI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class EmailerOptionsView
    {
        private IContainer components;
        private GroupBox groupBoxServer;
        private Label labelServer;
        private Label labelServerValue;
        private Button buttonConfigure;
        private Button buttonTest;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EmailerOptionsView));
            groupBoxServer = new GroupBox();
            labelServer = new Label();
            labelServerValue = new Label();
            buttonConfigure = new Button();
            buttonTest = new Button();
            groupBoxServer.SuspendLayout();
            SuspendLayout();
            resources.ApplyResources(groupBoxServer, "groupBoxServer");
            groupBoxServer.Name = "groupBoxServer";
            groupBoxServer.TabStop = false;
            groupBoxServer.Location = new Point(3, 3);
            groupBoxServer.Size = new Size(424, 96);
            groupBoxServer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxServer.Controls.AddRange(new Control[] { labelServer, labelServerValue, buttonConfigure, buttonTest });
            resources.ApplyResources(labelServer, "labelServer");
            labelServer.Name = "labelServer";
            labelServer.Location = new Point(12, 24);
            labelServer.Size = new Size(80, 20);
            labelServerValue.Name = "labelServerValue";
            labelServerValue.Location = new Point(95, 24);
            labelServerValue.Size = new Size(320, 30);
            labelServerValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            resources.ApplyResources(buttonConfigure, "buttonConfigure");
            buttonConfigure.Name = "buttonConfigure";
            buttonConfigure.Location = new Point(95, 58);
            buttonConfigure.Size = new Size(130, 26);
            buttonConfigure.Click += ButtonConfigureClick;
            resources.ApplyResources(buttonTest, "buttonTest");
            buttonTest.Name = "buttonTest";
            buttonTest.Location = new Point(235, 58);
            buttonTest.Size = new Size(130, 26);
            buttonTest.Click += ButtonTestClick;
            Controls.Add(groupBoxServer);
            Name = "EmailerOptionsView";
            Size = new Size(430, 106);
            groupBoxServer.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
