namespace SYSALIN.Controls.Grid.Data
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using SYSALIN.Controls.Grid.Render;

    /// <summary>
    /// One grid row. Its cells are matched to the view's columns by position. Bounds, PositionY,
    /// VisibleIndex, SelectionIndex and the PreviousRow/NextRow links are set by each paint.
    /// </summary>
    public class TreeListRow : TreeListElement
    {
        private readonly TreeListView treeListView;
        private TreeListCellCollection cells;
        private TreeListRowCollection children;
        private bool isExpanded;

        public TreeListRow(TreeListView treeListView)
        {
            this.treeListView = treeListView;
            this.Visible = true;
            this.VisibleIndex = -1;
            this.Height = treeListView != null ? treeListView.RowHeight : 22;
        }

        public object Tag { get; set; }

        public TreeListCellCollection Cells
        {
            get
            {
                if (this.cells == null)
                {
                    this.cells = new TreeListCellCollection(this);
                }

                return this.cells;
            }
        }

        public TreeListView TreeListView
        {
            get { return this.treeListView; }
        }

        public Rectangle Bounds { get; set; }

        public int Height { get; set; }

        /// <summary>Y of the row before scrolling (data top plus the rows above it).</summary>
        public int PositionY { get; set; }

        public Rectangle ResizeBounds { get; set; }

        public Rectangle ExpansionBounds { get; set; }

        public Rectangle DetailsExpansionBounds { get; set; }

        /// <summary>False when a filter hides the row.</summary>
        public bool Visible { get; set; }

        public int VisibleIndex { get; set; }

        public int SelectionIndex { get; set; }

        public TreeListRow PreviousRow { get; set; }

        public TreeListRow NextRow { get; set; }

        public TreeListGroup ParentGroup { get; set; }

        public TreeListRow ParentRow { get; internal set; }

        public TreeListRowCollection Children
        {
            get
            {
                if (this.children == null)
                {
                    this.children = new TreeListRowCollection(this.treeListView, this);
                }

                return this.children;
            }
        }

        public bool HasChildren
        {
            get { return this.children != null && this.children.Count > 0; }
        }

        /// <summary>Shows the expansion sign before children are loaded (BeforeRowExpand adds them).</summary>
        public bool ChildrenLazy { get; set; }

        public bool IsExpanded
        {
            get { return this.isExpanded; }
            set
            {
                this.isExpanded = value;
                if (this.treeListView != null)
                {
                    this.treeListView.Invalidate();
                }
            }
        }

        public RowDetails RowDetails { get; set; }

        public string RowHeaderText { get; set; }

        public bool IsHeaderHovered { get; set; }

        public Color ForeColor { get; set; }

        /// <summary>Index of the bound item in the data source; null for unbound rows.</summary>
        public int? BoundIndex { get; set; }

        /// <summary>Depth in tree mode: 0 for top rows.</summary>
        public int Level
        {
            get
            {
                int level = 0;
                for (TreeListRow parent = this.ParentRow; parent != null; parent = parent.ParentRow)
                {
                    level++;
                }

                return level;
            }
        }

        public TreeListCell GetCell(int index)
        {
            if (index < 0 || this.cells == null || index >= this.cells.Count)
            {
                return null;
            }

            return this.cells[index];
        }

        public TreeListCell GetCell(TreeListColumn column)
        {
            return column == null ? null : this.GetCell(column.Index);
        }

        public T GetBoundObject<T>()
        {
            if (!this.BoundIndex.HasValue || this.treeListView == null || this.treeListView.DataSource == null)
            {
                return default(T);
            }

            IList list = this.treeListView.DataSource as IList;
            if (this.treeListView.BindingContext != null)
            {
                CurrencyManager manager = this.treeListView.BindingContext[this.treeListView.DataSource, this.treeListView.DataMember] as CurrencyManager;
                if (manager != null)
                {
                    list = manager.List;
                }
            }

            if (list == null || this.BoundIndex.Value >= list.Count)
            {
                return default(T);
            }

            object item = list[this.BoundIndex.Value];
            return item is T ? (T)item : default(T);
        }

        /// <summary>Fills the row: selection (row mode), hover, then the alternate colour.</summary>
        public virtual void PaintBackground(Graphics g, Rectangle bounds, bool alternate, Brush alternateBrush)
        {
            TreeListView view = this.treeListView;
            if (view.SelectionType == SelectionType.Row && this.IsSelected && view.ShowSelection)
            {
                PaintSelection(g, bounds, view);
            }
            else if (view.HotTracking && view.HoveredRow == this)
            {
                using (SolidBrush brush = new SolidBrush(view.HoverBackColor))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            else if (alternate && alternateBrush != null)
            {
                g.FillRectangle(alternateBrush, bounds);
            }
        }

        public virtual void PaintGridLines(Graphics g, Rectangle bounds)
        {
            using (Pen pen = new Pen(this.treeListView.GridLineColorHorizontal))
            {
                g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
            }
        }

        public virtual void PaintFocusRectangle(Graphics g, Rectangle bounds)
        {
            TreeListView view = this.treeListView;
            if (!view.Focused)
            {
                return;
            }

            if (view.ActiveElement == this)
            {
                ControlPaint.DrawFocusRectangle(g, Rectangle.FromLTRB(bounds.Left, bounds.Top, bounds.Right - 1, bounds.Bottom - 1));
                return;
            }

            TreeListCell cell = view.ActiveElement as TreeListCell;
            if (cell != null && cell.ParentRow == this && !cell.Bounds.IsEmpty)
            {
                Rectangle r = cell.Bounds;
                ControlPaint.DrawFocusRectangle(g, Rectangle.FromLTRB(r.Left, r.Top, r.Right - 1, r.Bottom - 1));
            }
        }

        /// <summary>Paints the cells at their columns' bounds; grouped and hidden columns are skipped.</summary>
        public virtual void Paint(Graphics g, Font font, Brush textBrush, Rectangle bounds, int rowHeadersWidth)
        {
            TreeListView view = this.treeListView;
            bool verticalLines = view.GridLines == GridLines.Both || view.GridLines == GridLines.Vertical;
            foreach (TreeListColumn column in view.Columns.SortedColumns)
            {
                if (!column.Visible || column.Grouped || column.Bounds.IsEmpty)
                {
                    continue;
                }

                Rectangle cellBounds = Rectangle.Intersect(new Rectangle(column.Bounds.X, bounds.Y, column.Bounds.Width, bounds.Height), bounds);
                TreeListCell cell = this.GetCell(column.Index);
                if (cell == null)
                {
                    continue;
                }

                cell.Bounds = cellBounds;
                if (cellBounds.IsEmpty)
                {
                    continue;
                }

                Rectangle contentBounds = cellBounds;
                if (view.TreeMode && column == view.TreeColumn)
                {
                    contentBounds = this.PaintTreeIndent(g, cellBounds);
                }

                Brush brush = textBrush;
                SolidBrush selectedText = null;
                if (view.SelectionType == SelectionType.Cell && cell.IsSelected && view.ShowSelection)
                {
                    PaintSelection(g, cellBounds, view);
                    selectedText = new SolidBrush(view.SelectionForeColor);
                    brush = selectedText;
                }

                cell.Paint(g, contentBounds, font, brush, column);
                if (selectedText != null)
                {
                    selectedText.Dispose();
                }

                if (verticalLines)
                {
                    using (Pen pen = new Pen(view.GridLineColorVertical))
                    {
                        g.DrawLine(pen, cellBounds.Right - 1, cellBounds.Top, cellBounds.Right - 1, cellBounds.Bottom);
                    }
                }
            }
        }

        /// <summary>Draws the tree indent and the +/- sign; returns the rest of the cell.</summary>
        private Rectangle PaintTreeIndent(Graphics g, Rectangle cellBounds)
        {
            int indent = this.Level * this.treeListView.ChildRowIndent;
            Rectangle sign = new Rectangle(cellBounds.Left + indent + 4, cellBounds.Top + (cellBounds.Height - 9) / 2, 9, 9);
            this.ExpansionBounds = Rectangle.Empty;
            if (this.HasChildren || this.ChildrenLazy)
            {
                this.ExpansionBounds = Rectangle.Inflate(sign, 2, 2);
                TreeListRendererBase.PaintPlusMinus(g, sign, this.IsExpanded);
            }

            return Rectangle.FromLTRB(Math.Min(sign.Right + 4, cellBounds.Right), cellBounds.Top, cellBounds.Right, cellBounds.Bottom);
        }

        internal static void PaintSelection(Graphics g, Rectangle bounds, TreeListView view)
        {
            TreeListRendererBase renderer = view.Renderer as TreeListRendererBase;
            if (renderer != null && !renderer.UseSelectionBackColor && bounds.Height > 0 && bounds.Width > 0)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(bounds, renderer.BackColorElementSelectedFrom, renderer.BackColorElementSelectedTo, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, bounds);
                }

                return;
            }

            using (SolidBrush brush = new SolidBrush(view.SelectionBackColor))
            {
                g.FillRectangle(brush, bounds);
            }
        }
    }
}
