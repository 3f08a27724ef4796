using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SyroNor.Utility
{
    internal class ProgressPanel : UserControl
    {
        
        private Label label;
        private ProgressBar progressBar;
        private IContainer components = null;
        
        internal ProgressPanel()
        {
            this.InitializeComponent();
        }
        
        internal ProgressPanel(string text, int value, int maximum)
            : this()
        {
            if (value > maximum)
            {
                value = maximum;
            }
            if (value < 0)
            {
                value = 0;
            }
            this.label.Text = text;
            this.progressBar.Minimum = 0;
            this.progressBar.Maximum = maximum;
            this.progressBar.Value = value;
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.label = new Label();
            this.progressBar = new ProgressBar();
            base.SuspendLayout();
            this.label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label.TextAlign = ContentAlignment.TopLeft;
            this.label.Location = new Point(0, 0);
            this.label.Name = "label1";
            this.label.Size = new Size(304, 16);
            this.label.TabIndex = 0;
            this.label.Text = "label1";
            this.label.TextAlign = ContentAlignment.MiddleLeft;
            this.progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar.Location = new Point(0, 24);
            this.progressBar.Name = "progressBar1";
            this.progressBar.Size = new Size(304, 24);
            this.progressBar.TabIndex = 1;
            base.Controls.Add(this.progressBar);
            base.Controls.Add(this.label);
            this.Name = "ProgressPanel";
            this.Size = new Size(304, 48);
            base.ResumeLayout(false);
        }
    }
}
