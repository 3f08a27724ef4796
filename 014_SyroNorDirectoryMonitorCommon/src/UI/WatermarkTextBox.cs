using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyroNor.DirectoryMonitor.Common.UI
{
    /// <summary>
    /// A text box that shows a grey hint (<see cref="WatermarkText"/>) while it is empty and has no focus.
    /// The hint is a label laid over the box, so it looks the same on every platform and never becomes the text.
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        private readonly Label watermark;

        public WatermarkTextBox()
        {
            watermark = new Label
            {
                AutoSize = false,
                BackColor = Color.Transparent,
                ForeColor = SystemColors.GrayText,
                Cursor = Cursors.IBeam,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                UseMnemonic = false
            };
            watermark.Click += (sender, e) => Focus();
            Controls.Add(watermark);
            UpdateWatermark();
        }

        /// <summary>
        /// The hint shown while the box is empty.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("")]
        [Localizable(true)]
        public string WatermarkText
        {
            get { return watermark.Text; }
            set
            {
                watermark.Text = value ?? string.Empty;
                UpdateWatermark();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateWatermark();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            UpdateWatermark();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            UpdateWatermark();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            watermark.Font = Font;
        }

        private void UpdateWatermark()
        {
            watermark.Visible = !Focused && string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(watermark.Text);
        }
    }
}
