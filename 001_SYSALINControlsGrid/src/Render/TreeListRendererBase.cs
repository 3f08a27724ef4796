namespace SYSALIN.Controls.Grid.Render
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;
    using SYSALIN.Controls.Grid.Data;
    using SYSALIN.Controls.Grid.ScrollBar;
    using SYSALIN.Controls.Grid.Summary;

    /// <summary>
    /// Gradient renderer with colour properties; the themed renderers only choose the colours.
    /// </summary>
    public class TreeListRendererBase : ITreeListRenderer
    {
        private TreeListColumn draggingColumn;

        public TreeListRendererBase()
        {
            this.BackColorColumnHeaderFrom = Color.White;
            this.BackColorColumnHeaderTo = Color.FromArgb(221, 221, 221);
            this.BackColorColumnHoverFrom = Color.FromArgb(234, 246, 254);
            this.BackColorColumnHoverTo = Color.FromArgb(193, 228, 252);
            this.BackColorColumnSortedFrom = Color.FromArgb(226, 246, 189);
            this.BackColorColumnSortedTo = Color.FromArgb(213, 242, 160);
            this.BackColorColumnDragFrom = Color.FromArgb(224, 224, 224);
            this.BackColorColumnDragTo = Color.FromArgb(224, 224, 224);
            this.BackColorElementSelectedFrom = Color.FromArgb(238, 238, 238);
            this.BackColorElementSelectedTo = Color.FromArgb(221, 221, 221);
            this.BackColorGroupBox = Color.LightGray;
            this.BorderColor = Color.FromArgb(160, 160, 160);
            this.BorderColorDragColumn = Color.FromArgb(205, 205, 205);
            this.BorderColorHover = Color.FromArgb(175, 228, 252);
            this.ColorMoveIndicator = Color.Black;
            this.ColorResizeIndicator = Color.Black;
            this.UseSelectionBackColor = true;
            this.BackColorGroupFrom = Color.FromArgb(245, 245, 245);
            this.BackColorGroupTo = Color.FromArgb(225, 225, 225);
        }

        public Color BackColorColumnHeaderFrom { get; set; }

        public Color BackColorColumnHeaderTo { get; set; }

        public Color BackColorColumnHoverFrom { get; set; }

        public Color BackColorColumnHoverTo { get; set; }

        public Color BackColorColumnSortedFrom { get; set; }

        public Color BackColorColumnSortedTo { get; set; }

        public Color BackColorColumnDragFrom { get; set; }

        public Color BackColorColumnDragTo { get; set; }

        public Color BackColorElementSelectedFrom { get; set; }

        public Color BackColorElementSelectedTo { get; set; }

        public Color BackColorGroupBox { get; set; }

        public Color BackColorGroupFrom { get; set; }

        public Color BackColorGroupTo { get; set; }

        public Color BorderColor { get; set; }

        public Color BorderColorDragColumn { get; set; }

        public Color BorderColorHover { get; set; }

        public Color ColorMoveIndicator { get; set; }

        public Color ColorResizeIndicator { get; set; }

        /// <summary>Selected rows and cells take the view's SelectionBackColor; otherwise the selected gradient.</summary>
        public bool UseSelectionBackColor { get; set; }

        protected TreeListView TreeListView { get; private set; }

        public virtual void Initialize(TreeListView treeListView)
        {
            this.TreeListView = treeListView;
        }

        public virtual ScrollBarExRenderer GetScrollBarRenderer()
        {
            return new ScrollBarExRenderer { BackColor = SystemColors.Control, ThumbColor = this.BackColorColumnHeaderTo };
        }

        public virtual void PaintBorder(Graphics g, Rectangle bounds)
        {
            using (Pen pen = new Pen(this.BorderColor))
            {
                g.DrawRectangle(pen, bounds);
            }
        }

        /// <summary>Greys the grid and shows the (animated) busy image with BusyWaitText in the middle.</summary>
        public virtual void PaintBusyWaitIndicator(Graphics g)
        {
            TreeListView view = this.TreeListView;
            Rectangle client = view.ClientRectangle;
            using (SolidBrush veil = new SolidBrush(Color.FromArgb(120, Color.White)))
            {
                g.FillRectangle(veil, client);
            }

            Image image = view.BusyWaitImage;
            SizeF textSize = g.MeasureString(view.BusyWaitText ?? string.Empty, view.Font);
            int imageWidth = image == null ? 0 : image.Width;
            int imageHeight = image == null ? 0 : image.Height;
            int width = imageWidth + (int)textSize.Width + 30;
            int height = Math.Max(imageHeight, (int)textSize.Height) + 20;
            Rectangle box = new Rectangle(client.Left + (client.Width - width) / 2, client.Top + (client.Height - height) / 2, width, height);
            g.FillRectangle(Brushes.White, box);
            using (Pen pen = new Pen(this.BorderColor))
            {
                g.DrawRectangle(pen, box);
            }

            if (image != null)
            {
                ImageAnimator.UpdateFrames(image);
                g.DrawImage(image, box.Left + 10, box.Top + (box.Height - imageHeight) / 2, imageWidth, imageHeight);
            }

            using (SolidBrush text = new SolidBrush(view.ForeColor))
            {
                g.DrawString(view.BusyWaitText, view.Font, text, box.Left + imageWidth + 20, box.Top + (box.Height - textSize.Height) / 2);
            }
        }

        public virtual void PaintScrollBarGap(Graphics g, Rectangle bounds)
        {
            g.FillRectangle(SystemBrushes.Control, bounds);
        }

        public virtual void PaintColumnResizeIndicator(Graphics g, int x, int top, int bottom)
        {
            using (Pen pen = new Pen(this.ColorResizeIndicator) { DashStyle = DashStyle.Dot })
            {
                g.DrawLine(pen, x, top, x, bottom);
            }
        }

        public virtual void PaintRowResizeIndicator(Graphics g, int y, int left, int right)
        {
            using (Pen pen = new Pen(this.ColorResizeIndicator) { DashStyle = DashStyle.Dot })
            {
                g.DrawLine(pen, left, y, right, y);
            }
        }

        public virtual void PaintColumnHeaderBackGround(Graphics g, Rectangle bounds)
        {
            this.FillGradient(g, bounds, this.BackColorColumnHeaderFrom, this.BackColorColumnHeaderTo);
        }

        /// <summary>Background by state (dragged, hovered, sorted), image and text, and the separator line.</summary>
        public virtual void PaintColumnHeader(Graphics g, TreeListColumn column, Rectangle bounds, bool isDragging)
        {
            if (isDragging)
            {
                this.draggingColumn = column;
                this.FillGradient(g, bounds, this.BackColorColumnDragFrom, this.BackColorColumnDragTo);
            }
            else if (column.IsHovered && this.TreeListView.ShowHeaderSelection)
            {
                this.FillGradient(g, bounds, this.BackColorColumnHoverFrom, this.BackColorColumnHoverTo);
            }
            else if (column == this.TreeListView.SortColumn && column.SortDirection != SortOrder.None)
            {
                this.FillGradient(g, bounds, this.BackColorColumnSortedFrom, this.BackColorColumnSortedTo);
            }
            else
            {
                this.FillGradient(g, bounds, this.BackColorColumnHeaderFrom, this.BackColorColumnHeaderTo);
            }

            using (Pen pen = new Pen(column.IsHovered ? this.BorderColorHover : this.BorderColor))
            {
                g.DrawLine(pen, bounds.Right - 1, bounds.Top + 2, bounds.Right - 1, bounds.Bottom - 2);
                if (column.Grouped)
                {
                    g.DrawRectangle(pen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
                }
            }

            Rectangle textBounds = Rectangle.FromLTRB(bounds.Left + 4, bounds.Top, bounds.Right - 4, bounds.Bottom);
            if (column.ColumnImage != null)
            {
                Image image = column.ColumnImage;
                g.DrawImage(image, textBounds.Left, bounds.Top + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                textBounds = Rectangle.FromLTRB(textBounds.Left + image.Width + 2, textBounds.Top, textBounds.Right, textBounds.Bottom);
            }

            if (column.HasColumnFilter && column.Filter.HasUI)
            {
                textBounds.Width -= 18;
            }

            if (column == this.TreeListView.SortColumn && column.SortDirection != SortOrder.None)
            {
                textBounds.Width -= 12;
            }

            if (string.IsNullOrEmpty(column.Text) || textBounds.Width <= 0)
            {
                return;
            }

            using (StringFormat format = new StringFormat(column.HeaderFormatFlags | StringFormatFlags.NoWrap))
            using (SolidBrush brush = new SolidBrush(this.TreeListView.ForeColor))
            {
                format.Alignment = column.AlignHeaderHorizontal;
                format.LineAlignment = column.AlignHeaderVertical;
                format.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(column.Text, this.TreeListView.FontColumnHeader ?? this.TreeListView.Font, brush, textBounds, format);
            }
        }

        /// <summary>A triangle at the right of the header: up for ascending, down for descending.</summary>
        public virtual void PaintColumnSortIndicator(Graphics g, TreeListColumn column, Rectangle bounds)
        {
            if (column.SortDirection == SortOrder.None)
            {
                return;
            }

            int right = bounds.Right - (column.HasColumnFilter && column.Filter.HasUI ? 22 : 6);
            int middle = bounds.Top + bounds.Height / 2;
            Point[] triangle = column.SortDirection == SortOrder.Ascending
                ? new[] { new Point(right - 8, middle + 2), new Point(right, middle + 2), new Point(right - 4, middle - 3) }
                : new[] { new Point(right - 8, middle - 2), new Point(right, middle - 2), new Point(right - 4, middle + 3) };
            SmoothingMode mode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.FillPolygon(Brushes.DimGray, triangle);
            g.SmoothingMode = mode;
        }

        /// <summary>A funnel in FilterBounds, filled when the filter is applied.</summary>
        public virtual void PaintColumnFilterIndicator(Graphics g, TreeListColumn column, Rectangle bounds)
        {
            Rectangle r = column.FilterBounds;
            Point[] funnel =
            {
                new Point(r.Left + 2, r.Top + 3), new Point(r.Right - 3, r.Top + 3), new Point(r.Left + 9, r.Top + 8),
                new Point(r.Left + 9, r.Bottom - 3), new Point(r.Left + 6, r.Bottom - 5), new Point(r.Left + 6, r.Top + 8)
            };
            if (column.Filter.IsApplied)
            {
                g.FillPolygon(Brushes.SteelBlue, funnel);
            }

            g.DrawPolygon(Pens.DimGray, funnel);
        }

        public virtual void PaintColumnMoveInidcator(Graphics g, bool before, TreeListColumn column)
        {
            if (column == null || column == this.draggingColumn || column.Bounds.IsEmpty)
            {
                return;
            }

            int x = before ? column.Bounds.Left : column.Bounds.Right - 1;
            using (Pen pen = new Pen(this.ColorMoveIndicator, 2))
            {
                g.DrawLine(pen, x, column.Bounds.Top, x, column.Bounds.Bottom);
            }
        }

        public virtual void PaintMovingColumn(Graphics g, TreeListColumn column, Rectangle bounds)
        {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(160, this.BackColorColumnDragFrom)))
            using (Pen pen = new Pen(this.BorderColorDragColumn))
            using (SolidBrush text = new SolidBrush(this.TreeListView.ForeColor))
            {
                g.FillRectangle(brush, bounds);
                g.DrawRectangle(pen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
                g.DrawString(column.GetDisplayName() ?? string.Empty, this.TreeListView.FontColumnHeader ?? this.TreeListView.Font, text, bounds.Left + 4, bounds.Top + 4);
            }
        }

        /// <summary>The group box; its hint text shows only while nothing is grouped.</summary>
        public virtual void PaintGroupBox(Graphics g, Rectangle bounds, Font font, string text, bool grouped)
        {
            using (SolidBrush brush = new SolidBrush(this.BackColorGroupBox))
            {
                g.FillRectangle(brush, bounds);
            }

            if (grouped || string.IsNullOrEmpty(text))
            {
                return;
            }

            using (StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center })
            {
                g.DrawString(text, font, SystemBrushes.GrayText, Rectangle.Inflate(bounds, -8, 0), format);
            }
        }

        /// <summary>Group header: "Column: value" on a gradient.</summary>
        public virtual void PaintGroup(Graphics g, TreeListGroup group, Rectangle bounds)
        {
            Rectangle r = Rectangle.FromLTRB(bounds.Left - 18, bounds.Top, bounds.Right, bounds.Bottom);
            if (group.IsSelected)
            {
                this.FillGradient(g, r, this.BackColorElementSelectedFrom, this.BackColorElementSelectedTo);
            }
            else
            {
                this.FillGradient(g, r, this.BackColorGroupFrom, this.BackColorGroupTo);
            }

            using (Pen pen = new Pen(this.BorderColor))
            {
                g.DrawLine(pen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
            }

            using (Font bold = new Font(this.TreeListView.Font, FontStyle.Bold))
            using (SolidBrush text = new SolidBrush(this.TreeListView.ForeColor))
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            {
                g.DrawString(group.Caption, bold, text, Rectangle.FromLTRB(bounds.Left + 2, bounds.Top, bounds.Right, bounds.Bottom), format);
            }
        }

        public virtual void PaintGroupExpansionIndicator(Graphics g, TreeListGroup group, Rectangle bounds, bool expanded)
        {
            PaintPlusMinus(g, new Rectangle(bounds.Left + 3, bounds.Top, 9, 9), expanded);
        }

        public virtual void PaintRowHeadersBackground(Graphics g, TreeListRow row, Rectangle bounds)
        {
            if (row.IsHeaderHovered)
            {
                this.FillGradient(g, bounds, this.BackColorColumnHoverFrom, this.BackColorColumnHoverTo);
            }
            else
            {
                this.FillGradient(g, bounds, this.BackColorColumnHeaderFrom, this.BackColorColumnHeaderTo, LinearGradientMode.Horizontal);
            }
        }

        /// <summary>The header separator line, and a marker at the active row.</summary>
        public virtual void PaintRowHeader(Graphics g, TreeListRow row, Rectangle bounds)
        {
            using (Pen pen = new Pen(this.BorderColor))
            {
                g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                g.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
            }

            TreeListElement active = this.TreeListView.ActiveElement;
            if (active == row || (active is TreeListCell && ((TreeListCell)active).ParentRow == row))
            {
                int middle = bounds.Top + bounds.Height / 2;
                g.FillPolygon(Brushes.DimGray, new[] { new Point(bounds.Left + 6, middle - 4), new Point(bounds.Left + 6, middle + 4), new Point(bounds.Left + 11, middle) });
            }
        }

        public virtual void PaintRowColumnHeaderBackGround(Graphics g, Rectangle bounds)
        {
            this.FillGradient(g, bounds, this.BackColorColumnHeaderFrom, this.BackColorColumnHeaderTo);
        }

        public virtual void PaintRowColumnHeader(Graphics g, Rectangle bounds)
        {
            using (Pen pen = new Pen(this.BorderColor))
            {
                g.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
            }
        }

        public virtual void PaintRowDetailsExpansionIndicator(Graphics g, TreeListRow row, bool hovered)
        {
            Rectangle r = row.DetailsExpansionBounds;
            if (r.Height <= 0)
            {
                return;
            }

            this.FillGradient(g, r, hovered ? this.BackColorColumnHoverFrom : this.BackColorColumnHeaderFrom, hovered ? this.BackColorColumnHoverTo : this.BackColorColumnHeaderTo);
        }

        public virtual void PaintFilterRowLine(Graphics g, Rectangle bounds)
        {
            this.FillGradient(g, bounds, this.BackColorColumnHeaderTo, this.BorderColor);
        }

        public virtual void PaintSummaryRow(Graphics g, Rectangle bounds)
        {
            this.FillGradient(g, bounds, this.BackColorColumnHeaderFrom, this.BackColorColumnHeaderTo);
            using (Pen pen = new Pen(this.BorderColor))
            {
                g.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
            }
        }

        /// <summary>The texts of the column's summarizers, one per line.</summary>
        public virtual void PaintSummaryRowColumn(Graphics g, TreeListColumn column, List<SummarizerBase> summarizers, Rectangle bounds)
        {
            if (summarizers == null || summarizers.Count == 0)
            {
                return;
            }

            string text = string.Join(Environment.NewLine, summarizers.Select(s => s.GetText()).ToArray());
            using (SolidBrush brush = new SolidBrush(this.TreeListView.ForeColor))
            using (StringFormat format = new StringFormat { Alignment = column.AlignCellHorizontal, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            {
                g.DrawString(text, this.TreeListView.Font, brush, Rectangle.Inflate(bounds, -3, 0), format);
            }
        }

        protected void FillGradient(Graphics g, Rectangle bounds, Color from, Color to)
        {
            this.FillGradient(g, bounds, from, to, LinearGradientMode.Vertical);
        }

        protected void FillGradient(Graphics g, Rectangle bounds, Color from, Color to, LinearGradientMode mode)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }

            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, from, to, mode))
            {
                g.FillRectangle(brush, bounds);
            }
        }

        internal static void PaintPlusMinus(Graphics g, Rectangle box, bool expanded)
        {
            g.FillRectangle(Brushes.White, box);
            g.DrawRectangle(Pens.Gray, box);
            g.DrawLine(Pens.Black, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
            if (!expanded)
            {
                g.DrawLine(Pens.Black, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
            }
        }
    }

    /// <summary>Light grey Vista look (the default colours of the base).</summary>
    public class VistaTreeListRenderer : TreeListRendererBase
    {
    }

    /// <summary>Blue Office 2007 look; the view's default renderer.</summary>
    public class Office2007TreeListRenderer : TreeListRendererBase
    {
        public Office2007TreeListRenderer()
        {
            this.BackColorColumnHeaderFrom = Color.FromArgb(227, 239, 255);
            this.BackColorColumnHeaderTo = Color.FromArgb(175, 210, 255);
            this.BackColorColumnHoverFrom = Color.FromArgb(255, 244, 204);
            this.BackColorColumnHoverTo = Color.FromArgb(255, 208, 145);
            this.BackColorColumnSortedFrom = Color.FromArgb(255, 231, 162);
            this.BackColorColumnSortedTo = Color.FromArgb(255, 186, 95);
            this.BackColorGroupBox = Color.FromArgb(191, 219, 255);
            this.BackColorGroupFrom = Color.FromArgb(227, 239, 255);
            this.BackColorGroupTo = Color.FromArgb(199, 223, 255);
            this.BorderColor = Color.FromArgb(101, 147, 207);
        }
    }

    /// <summary>Silver Office 2010 look.</summary>
    public class Office2010TreeListRenderer : TreeListRendererBase
    {
        public Office2010TreeListRenderer()
        {
            this.BackColorColumnHeaderFrom = Color.FromArgb(250, 250, 250);
            this.BackColorColumnHeaderTo = Color.FromArgb(230, 233, 238);
            this.BackColorColumnHoverFrom = Color.FromArgb(255, 252, 219);
            this.BackColorColumnHoverTo = Color.FromArgb(255, 231, 150);
            this.BackColorGroupBox = Color.FromArgb(233, 236, 240);
            this.BorderColor = Color.FromArgb(167, 171, 176);
        }
    }

    /// <summary>Flat Metro look in one accent colour (MetroScheme).</summary>
    public class MetroTreeListRenderer : TreeListRendererBase
    {
        private readonly ScrollBarExRendererMetro scrollBarRenderer = new ScrollBarExRendererMetro();

        public MetroTreeListRenderer()
        {
            this.ApplyColorScheme(MetroScheme.Blue);
        }

        public void ApplyColorScheme(MetroScheme scheme)
        {
            Color accent = GetAccentColor(scheme);
            this.BackColorColumnHeaderFrom = this.BackColorColumnHeaderTo = Color.White;
            this.BackColorColumnHoverFrom = this.BackColorColumnHoverTo = Color.FromArgb(60, accent);
            this.BackColorColumnSortedFrom = this.BackColorColumnSortedTo = Color.FromArgb(30, accent);
            this.BackColorGroupBox = Color.FromArgb(245, 245, 245);
            this.BorderColor = accent;
            this.BorderColorHover = accent;
            this.scrollBarRenderer.ApplyColorScheme(scheme);
        }

        public override ScrollBarExRenderer GetScrollBarRenderer()
        {
            return this.scrollBarRenderer;
        }

        internal static Color GetAccentColor(MetroScheme scheme)
        {
            switch (scheme)
            {
                case MetroScheme.Orange:
                    return Color.FromArgb(240, 150, 9);
                case MetroScheme.Green:
                    return Color.FromArgb(51, 153, 51);
                default:
                    return Color.FromArgb(27, 161, 226);
            }
        }
    }
}
