namespace SYSALIN.Controls.Grid.Filter
{
    using System;
    using System.Collections.Generic;
    using SYSALIN.Controls.Grid.Data;

    /// <summary>
    /// A text filter. As the view's GlobalFilter it hides rows where no shown cell contains
    /// FilterText; as a column filter it looks at that column's cells only. Filters only hide rows
    /// (TreeListView.ResetFilters shows them all again).
    /// </summary>
    public class FilterBase
    {
        public FilterBase(TreeListView treeListView)
        {
            this.TreeListView = treeListView;
        }

        protected TreeListView TreeListView { get; private set; }

        /// <summary>Text a cell must contain (case ignored); empty for no restriction.</summary>
        public string FilterText { get; set; }

        public virtual bool IsApplied
        {
            get { return !string.IsNullOrEmpty(this.FilterText); }
        }

        /// <summary>True when the filter has a pop-up (ControlType) opened from the column header.</summary>
        public virtual bool HasUI
        {
            get { return false; }
        }

        /// <summary>The IFilterControl type the view creates for the pop-up.</summary>
        public virtual Type ControlType
        {
            get { return null; }
        }

        /// <summary>Hides the rows (and children) in which no shown column's cell matches.</summary>
        public virtual void Apply(TreeListRowCollection rows)
        {
            if (!this.IsApplied || rows == null)
            {
                return;
            }

            foreach (TreeListRow row in rows)
            {
                if (row.Visible && !this.RowMatches(row))
                {
                    row.Visible = false;
                }

                if (row.HasChildren)
                {
                    this.Apply(row.Children);
                }
            }
        }

        /// <summary>Hides the rows (and children) whose cell in the column does not match.</summary>
        public virtual void Apply(TreeListRowCollection rows, TreeListColumn column)
        {
            if (!this.IsApplied || rows == null)
            {
                return;
            }

            foreach (TreeListRow row in rows)
            {
                if (row.Visible && !this.Matches(row.GetCell(column.Index)))
                {
                    row.Visible = false;
                }

                if (row.HasChildren)
                {
                    this.Apply(row.Children, column);
                }
            }
        }

        protected virtual bool Matches(TreeListCell cell)
        {
            if (string.IsNullOrEmpty(this.FilterText))
            {
                return true;
            }

            string text = cell == null ? string.Empty : cell.GetText();
            return text.IndexOf(this.FilterText, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private bool RowMatches(TreeListRow row)
        {
            foreach (TreeListColumn column in this.TreeListView.Columns)
            {
                if (column.Visible && this.Matches(row.GetCell(column.Index)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Shows all rows again, applies the global and the column filters, and recalculates the
        /// summaries over the rows left.
        /// </summary>
        public static void ReapplyFilters(TreeListView treeListView)
        {
            treeListView.ResetFilters(treeListView.Rows);
            treeListView.ApplyGlobalFilter();
            treeListView.ApplyColumnFilters(treeListView.Rows);
            treeListView.ApplyColumnSummarizers();
            treeListView.Invalidate();
        }
    }

    /// <summary>
    /// A column filter with a pop-up: keeps the rows whose cell text is one of SelectedValues
    /// (null: any) and contains FilterText.
    /// </summary>
    public class ColumnFilter : FilterBase
    {
        public ColumnFilter(TreeListView treeListView)
            : base(treeListView)
        {
        }

        /// <summary>Cell texts to keep; null keeps all.</summary>
        public ICollection<string> SelectedValues { get; set; }

        public override bool IsApplied
        {
            get { return base.IsApplied || this.SelectedValues != null; }
        }

        public override bool HasUI
        {
            get { return true; }
        }

        public override Type ControlType
        {
            get { return typeof(ColumnFilterControl); }
        }

        public void Clear()
        {
            this.SelectedValues = null;
            this.FilterText = null;
        }

        protected override bool Matches(TreeListCell cell)
        {
            string text = cell == null ? string.Empty : cell.GetText();
            if (this.SelectedValues != null && !this.SelectedValues.Contains(text))
            {
                return false;
            }

            return base.Matches(cell);
        }
    }
}
