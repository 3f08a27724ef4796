namespace SYSALIN.Controls.Grid.Cells
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using SYSALIN.Controls.Grid.Data;

    /// <summary>A date and time shown in its own format (e.g. "yyyy-MM-dd HH:mm:ss"); sorts as a date.</summary>
    public class DateTimeCell : TreeListCell
    {
        public DateTimeCell(DateTime value, string format)
            : base(value)
        {
            this.Format = format;
        }

        public string Format { get; set; }

        public override string GetText()
        {
            if (this.Value is DateTime && !string.IsNullOrEmpty(this.Format))
            {
                return ((DateTime)this.Value).ToString(this.Format);
            }

            return base.GetText();
        }
    }

    /// <summary>A cell that shows an image (Value when it is an Image); it is never edited.</summary>
    public class ImageCell : TreeListCell
    {
        public ImageCell()
        {
        }

        public ImageCell(Image image)
            : base(image)
        {
        }

        public override string GetText()
        {
            return this.Value is Image ? string.Empty : base.GetText();
        }

        protected internal override void Paint(Graphics g, Rectangle bounds, Font font, Brush textBrush, TreeListColumn column)
        {
            base.Paint(g, bounds, font, textBrush, column);
            Image image = this.GetImage();
            if (image == null)
            {
                return;
            }

            int x = column.AlignCellHorizontal == StringAlignment.Center ? bounds.Left + (bounds.Width - image.Width) / 2 : bounds.Left + 3;
            g.DrawImage(image, x, bounds.Top + (bounds.Height - image.Height) / 2, image.Width, image.Height);
        }

        protected virtual Image GetImage()
        {
            return this.Value as Image;
        }

        public override int GetFullWidth()
        {
            Image image = this.GetImage();
            return image == null ? base.GetFullWidth() : image.Width + 8;
        }
    }

    /// <summary>A boolean value shown as a check box.</summary>
    public class BoolImageCell : ImageCell
    {
        public BoolImageCell(bool value)
        {
            this.Value = value;
        }

        public override string GetText()
        {
            return string.Empty;
        }

        public override int GetFullWidth()
        {
            return 21;
        }

        protected internal override void Paint(Graphics g, Rectangle bounds, Font font, Brush textBrush, TreeListColumn column)
        {
            if (!this.BackColor.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(this.BackColor))
                {
                    g.FillRectangle(brush, bounds);
                }
            }

            int x = column.AlignCellHorizontal == StringAlignment.Center ? bounds.Left + (bounds.Width - 13) / 2 : bounds.Left + 4;
            bool isChecked = this.Value is bool && (bool)this.Value;
            ControlPaint.DrawCheckBox(g, x, bounds.Top + (bounds.Height - 13) / 2, 13, 13, isChecked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
        }
    }
}
