namespace SYSALIN.Controls.Grid.Data
{
    using System;
    using System.Drawing;

    /// <summary>
    /// The rows sharing one value of a grouping column. A group of the last grouping column holds
    /// Rows; a group of an earlier one holds child groups (its Rows is then null).
    /// </summary>
    public class TreeListGroup : TreeListElement
    {
        private readonly TreeListView treeListView;
        private TreeListRow[] rowsArray;
        private bool isExpanded = true;

        public TreeListGroup(TreeListView treeListView)
        {
            this.treeListView = treeListView;
            this.Children = new TreeListGroupCollection(treeListView);
        }

        /// <summary>The group value as text; with Level it identifies the group across regrouping.</summary>
        public string Key { get; set; }

        /// <summary>What the header shows (the value, with the row count when enabled).</summary>
        public object Value { get; set; }

        /// <summary>0 for the groups of the first grouping column.</summary>
        public int Level { get; set; }

        public TreeListColumn Column { get; set; }

        /// <summary>All rows of the group (of its child groups too); setting it fills Rows.</summary>
        public TreeListRow[] RowsArray
        {
            get { return this.rowsArray; }
            set
            {
                this.rowsArray = value;
                this.Rows = value == null ? null : new TreeListRowCollection(this.treeListView, value);
                if (value != null)
                {
                    foreach (TreeListRow row in value)
                    {
                        row.ParentGroup = this;
                    }
                }
            }
        }

        public TreeListRowCollection Rows { get; set; }

        public TreeListGroupCollection Children { get; private set; }

        public TreeListGroup ParentGroup { get; set; }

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

        public Rectangle Bounds { get; set; }

        public Rectangle ExpansionBounds { get; set; }

        public int Indent { get; set; }

        /// <summary>Number of rows in the group and its child groups.</summary>
        public int RowCount
        {
            get { return this.rowsArray == null ? 0 : this.rowsArray.Length; }
        }

        /// <summary>The header text on screen and in the export: "Column: value".</summary>
        internal string Caption
        {
            get { return (this.Column == null ? string.Empty : this.Column.GetDisplayName() + ": ") + Convert.ToString(this.Value); }
        }

        /// <summary>The raw grouping value (of the first row), used to sort groups.</summary>
        internal object SortValue
        {
            get
            {
                if (this.Column != null && this.rowsArray != null && this.rowsArray.Length > 0)
                {
                    TreeListCell cell = this.rowsArray[0].GetCell(this.Column.Index);
                    return cell == null ? null : cell.Value;
                }

                return this.Key;
            }
        }
    }

    /// <summary>
    /// The row under the column headers that shows each column filter's text. Editing one of its
    /// cells (columns with AllowEdit) sets that column's filter text.
    /// </summary>
    public class TreeListFilterRow : TreeListRow
    {
        public TreeListFilterRow(TreeListView treeListView)
            : base(treeListView)
        {
        }

        public override void Paint(Graphics g, Font font, Brush textBrush, Rectangle bounds, int rowHeadersWidth)
        {
            TreeListView view = this.TreeListView;
            while (this.Cells.Count < view.Columns.Count)
            {
                this.Cells.Add(new TreeListCell());
            }

            foreach (TreeListColumn column in view.Columns)
            {
                TreeListCell cell = this.Cells[column.Index];
                cell.Value = column.Filter == null ? null : column.Filter.FilterText;
            }

            using (SolidBrush back = new SolidBrush(Color.FromArgb(250, 250, 240)))
            {
                g.FillRectangle(back, bounds);
            }

            base.Paint(g, font, textBrush, bounds, rowHeadersWidth);
            this.PaintGridLines(g, bounds);
        }
    }
}
