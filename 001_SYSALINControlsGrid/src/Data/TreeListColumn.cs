namespace SYSALIN.Controls.Grid.Data
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SYSALIN.Controls.Grid.Editor;
    using SYSALIN.Controls.Grid.Filter;

    /// <summary>
    /// A grid column. Index is its position in TreeListView.Columns (and so the position of its
    /// cell in every row); VisibleIndex is its position on screen.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class TreeListColumn : TreeListElement
    {
        private int width = 100;
        private int minWidth = 20;
        private bool visible = true;
        private Rectangle bounds;
        private SortOrder sortDirection = SortOrder.None;

        public TreeListColumn()
        {
            this.Index = -1;
            this.VisibleIndex = -1;
            this.GroupLevel = -1;
            this.AllowResize = true;
            this.AlignCellHorizontal = StringAlignment.Near;
            this.AlignCellVertical = StringAlignment.Center;
            this.AlignHeaderHorizontal = StringAlignment.Near;
            this.AlignHeaderVertical = StringAlignment.Center;
            this.HeaderFormatFlags = StringFormatFlags.NoWrap;
            this.ShowCellSelection = true;
            this.Editor = typeof(TextBoxEditor);
            this.FilterRowEditor = typeof(TextBoxEditor);
        }

        public string Name { get; set; }

        public string Text { get; set; }

        /// <summary>Name shown in the column chooser when Text is empty (e.g. an image column).</summary>
        public string TextNonDisplay { get; set; }

        public int Width
        {
            get { return this.width; }
            set
            {
                this.SetWidth(value);
                this.InvalidateView();
            }
        }

        public int MinWidth
        {
            get { return this.minWidth; }
            set { this.minWidth = Math.Max(0, value); }
        }

        public bool Visible
        {
            get { return this.visible; }
            set
            {
                this.SetVisible(value);
                this.InvalidateView();
            }
        }

        public bool AllowEdit { get; set; }

        public bool AllowResize { get; set; }

        public StringAlignment AlignCellHorizontal { get; set; }

        public StringAlignment AlignCellVertical { get; set; }

        public StringAlignment AlignHeaderHorizontal { get; set; }

        public StringAlignment AlignHeaderVertical { get; set; }

        public Image ColumnImage { get; set; }

        public string DataPropertyName { get; set; }

        public FilterBase Filter { get; set; }

        public string FormatString { get; set; }

        public bool Grouped { get; set; }

        /// <summary>1-based position among the grouping columns; -1 when not grouped.</summary>
        public int GroupLevel { get; set; }

        public StringFormatFlags HeaderFormatFlags { get; set; }

        public bool ShowCellSelection { get; set; }

        public SortOrder SortDirection
        {
            get { return this.sortDirection; }
            set { this.sortDirection = value; }
        }

        public bool WordWrap { get; set; }

        [Browsable(false)]
        public int Index { get; internal set; }

        [Browsable(false)]
        public int VisibleIndex { get; set; }

        /// <summary>Header bounds from the last paint; also sets the resize grips at both edges.</summary>
        [Browsable(false)]
        public Rectangle Bounds
        {
            get { return this.bounds; }
            set
            {
                this.bounds = value;
                if (value.IsEmpty)
                {
                    this.ResizeBounds = Rectangle.Empty;
                    this.ResizeBounds2 = Rectangle.Empty;
                    return;
                }

                this.ResizeBounds = Rectangle.FromLTRB(value.Right - 4, value.Top, value.Right + 3, value.Bottom);
                this.ResizeBounds2 = Rectangle.FromLTRB(value.Left - 3, value.Top, value.Left + 2, value.Bottom);
            }
        }

        /// <summary>Grip at the right edge, resizing this column.</summary>
        [Browsable(false)]
        public Rectangle ResizeBounds { get; set; }

        /// <summary>Grip at the left edge, resizing the previous visible column.</summary>
        [Browsable(false)]
        public Rectangle ResizeBounds2 { get; set; }

        [Browsable(false)]
        public Rectangle FilterBounds { get; set; }

        [Browsable(false)]
        public bool IsHovered { get; set; }

        [Browsable(false)]
        public bool HasColumnFilter
        {
            get { return this.Filter != null; }
        }

        /// <summary>Editor type (an ITreeListEditor control with a public parameterless constructor).</summary>
        [Browsable(false)]
        public Type Editor { get; set; }

        [Browsable(false)]
        public Type FilterRowEditor { get; set; }

        [Browsable(false)]
        public TreeListView TreeListView { get; internal set; }

        /// <summary>Sets the width, kept at MinWidth or more, without repainting.</summary>
        public void SetWidth(int value)
        {
            this.width = Math.Max(value, this.minWidth);
        }

        public void SetVisible(bool value)
        {
            this.visible = value;
        }

        /// <summary>None and Descending become Ascending; Ascending becomes Descending.</summary>
        public void ToggleSortDirection()
        {
            this.sortDirection = this.sortDirection == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
        }

        public TreeListColumn GetPrevVisibleColumn()
        {
            if (this.TreeListView == null)
            {
                return null;
            }

            TreeListColumn previous = null;
            foreach (TreeListColumn column in this.TreeListView.Columns.SortedColumns)
            {
                if (column == this)
                {
                    return previous;
                }

                if (column.Visible && !column.Grouped)
                {
                    previous = column;
                }
            }

            return null;
        }

        public virtual TreeListCell CreateTreeListCell()
        {
            return new TreeListCell();
        }

        /// <summary>The name shown to users: Text, else TextNonDisplay, else Name.</summary>
        public string GetDisplayName()
        {
            if (!string.IsNullOrEmpty(this.Text))
            {
                return this.Text;
            }

            return !string.IsNullOrEmpty(this.TextNonDisplay) ? this.TextNonDisplay : this.Name;
        }

        internal StringFormat CreateCellFormat()
        {
            StringFormat format = new StringFormat();
            format.Alignment = this.AlignCellHorizontal;
            format.LineAlignment = this.AlignCellVertical;
            format.Trimming = StringTrimming.EllipsisCharacter;
            if (!this.WordWrap)
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
            }

            return format;
        }

        private void InvalidateView()
        {
            if (this.TreeListView != null)
            {
                this.TreeListView.Invalidate();
            }
        }

        public override string ToString()
        {
            return this.GetDisplayName() ?? base.ToString();
        }
    }
}
