namespace SYSALIN.Controls.Grid.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using SYSALIN.Controls.Grid.Events;

    /// <summary>Orders cell values: nulls first, numbers as numbers, same-type comparables, else text.</summary>
    public sealed class CellValueComparer : IComparer<object>
    {
        public static readonly CellValueComparer Instance = new CellValueComparer();

        public int Compare(object x, object y)
        {
            if (x == null || y == null)
            {
                return x == null ? (y == null ? 0 : -1) : 1;
            }

            if (IsNumber(x) && IsNumber(y))
            {
                return Convert.ToDouble(x).CompareTo(Convert.ToDouble(y));
            }

            IComparable comparable = x as IComparable;
            if (comparable != null && x.GetType() == y.GetType())
            {
                return comparable.CompareTo(y);
            }

            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        internal static bool IsNumber(object value)
        {
            return value is int || value is long || value is double || value is float || value is decimal
                || value is short || value is byte || value is uint || value is ulong || value is ushort;
        }
    }

    /// <summary>
    /// Rows of the view, of a parent row (tree mode) or of a group. Rows of the view and of
    /// parent rows raise BeforeRowAdd and BeforeRowRemove; a group's rows are only a view on them.
    /// </summary>
    public class TreeListRowCollection : ICollection, IEnumerable<TreeListRow>
    {
        private readonly TreeListView treeListView;
        private readonly TreeListRow parentRow;
        private readonly bool groupRows;
        private List<TreeListRow> rows = new List<TreeListRow>();

        public TreeListRowCollection(TreeListView treeListView)
        {
            this.treeListView = treeListView;
        }

        internal TreeListRowCollection(TreeListView treeListView, TreeListRow parentRow)
        {
            this.treeListView = treeListView;
            this.parentRow = parentRow;
        }

        internal TreeListRowCollection(TreeListView treeListView, IEnumerable<TreeListRow> groupRows)
        {
            this.treeListView = treeListView;
            this.groupRows = true;
            this.rows.AddRange(groupRows);
        }

        public int Count
        {
            get { return this.rows.Count; }
        }

        public TreeListRow this[int index]
        {
            get { return this.rows[index]; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>Adds the row at the end; returns its index, or -1 when BeforeRowAdd cancels.</summary>
        public int Add(TreeListRow row)
        {
            if (!this.groupRows && this.treeListView != null)
            {
                RowCancelEventArgs e = new RowCancelEventArgs(row);
                this.treeListView.OnBeforeRowAdd(e);
                if (e.Cancel)
                {
                    return -1;
                }
            }

            if (!this.groupRows)
            {
                row.ParentRow = this.parentRow;
            }

            this.rows.Add(row);
            if (!this.groupRows && this.treeListView != null && this.treeListView.AutoSortWhenRowsAdded)
            {
                this.treeListView.DoSort();
                return this.rows.IndexOf(row);
            }

            return this.rows.Count - 1;
        }

        public bool Remove(TreeListRow row)
        {
            int index = this.rows.IndexOf(row);
            if (index < 0)
            {
                return false;
            }

            this.RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            TreeListRow row = this.rows[index];
            if (!this.groupRows && this.treeListView != null)
            {
                RowCancelEventArgs e = new RowCancelEventArgs(row);
                this.treeListView.OnBeforeRowRemove(e);
                if (e.Cancel)
                {
                    return;
                }

                SelectionUtil.Deselect(this.treeListView, row);
            }

            this.rows.RemoveAt(index);
        }

        /// <summary>Removes all rows; the view's own rows also drop the selection and the groups.</summary>
        public void Clear()
        {
            if (!this.groupRows && this.parentRow == null && this.treeListView != null)
            {
                this.treeListView.SelectedElements.ClearAndRemoveSelection();
                this.treeListView.ActiveElement = null;
                this.treeListView.Groups.Clear();
            }

            this.rows.Clear();
        }

        public int IndexOf(TreeListRow row)
        {
            return this.rows.IndexOf(row);
        }

        public bool Contains(TreeListRow row)
        {
            return this.rows.Contains(row);
        }

        /// <summary>
        /// Sorts (stable) by the view's SortColumn in its SortDirection, and the children of each
        /// row the same way. Nothing happens without a sort column or direction.
        /// </summary>
        public void ApplySort()
        {
            TreeListColumn column = this.treeListView == null ? null : this.treeListView.SortColumn;
            if (column == null || column.SortDirection == SortOrder.None)
            {
                return;
            }

            int index = column.Index;
            Func<TreeListRow, object> key = r =>
            {
                TreeListCell cell = r.GetCell(index);
                return cell == null ? null : cell.Value;
            };
            this.rows = (column.SortDirection == SortOrder.Ascending
                ? this.rows.OrderBy(key, CellValueComparer.Instance)
                : this.rows.OrderByDescending(key, CellValueComparer.Instance)).ToList();
            foreach (TreeListRow row in this.rows)
            {
                if (row.HasChildren)
                {
                    row.Children.ApplySort();
                }
            }
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)this.rows).CopyTo(array, index);
        }

        public IEnumerator<TreeListRow> GetEnumerator()
        {
            return this.rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.rows.GetEnumerator();
        }
    }

    /// <summary>The view's columns. SortedColumns lists them in screen order (VisibleIndex), hidden ones last.</summary>
    public class TreeListColumnCollection : ICollection, IEnumerable<TreeListColumn>
    {
        private readonly TreeListView treeListView;
        private readonly List<TreeListColumn> columns = new List<TreeListColumn>();
        private TreeListColumn[] sortedColumns;

        public TreeListColumnCollection(TreeListView treeListView)
        {
            this.treeListView = treeListView;
        }

        public int Count
        {
            get { return this.columns.Count; }
        }

        public TreeListColumn this[int index]
        {
            get { return this.columns[index]; }
        }

        public TreeListColumn[] SortedColumns
        {
            get
            {
                if (this.sortedColumns == null)
                {
                    this.UpdateColumnCache();
                }

                return this.sortedColumns;
            }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public int Add(TreeListColumn column)
        {
            column.Index = this.columns.Count;
            column.TreeListView = this.treeListView;
            if (column.VisibleIndex < 0)
            {
                column.VisibleIndex = this.columns.Count;
            }

            this.columns.Add(column);
            this.UpdateColumnCache();
            if (this.treeListView != null)
            {
                this.treeListView.Invalidate();
            }

            return column.Index;
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
            {
                this.Add(column);
            }
        }

        public void Remove(TreeListColumn column)
        {
            if (!this.columns.Remove(column))
            {
                return;
            }

            for (int i = 0; i < this.columns.Count; i++)
            {
                this.columns[i].Index = i;
            }

            this.UpdateColumnCache();
            if (this.treeListView != null)
            {
                this.treeListView.Invalidate();
            }
        }

        public void Clear()
        {
            this.columns.Clear();
            this.UpdateColumnCache();
        }

        public bool Contains(TreeListColumn column)
        {
            return this.columns.Contains(column);
        }

        /// <summary>Rebuilds SortedColumns after VisibleIndex or visibility changed.</summary>
        public void UpdateColumnCache()
        {
            this.sortedColumns = this.columns
                .OrderBy(c => c.Visible && c.VisibleIndex >= 0 ? c.VisibleIndex : int.MaxValue)
                .ThenBy(c => c.Index)
                .ToArray();
        }

        /// <summary>The shown (visible, not grouped) column whose header spans x, or null.</summary>
        public TreeListColumn GetColumnByXCoord(int x)
        {
            foreach (TreeListColumn column in this.SortedColumns)
            {
                if (column.Visible && !column.Grouped && !column.Bounds.IsEmpty && x >= column.Bounds.Left && x < column.Bounds.Right)
                {
                    return column;
                }
            }

            return null;
        }

        /// <summary>Number of shown (visible, not grouped) columns.</summary>
        public int GetColumnCount()
        {
            return this.columns.Count(c => c.Visible && !c.Grouped);
        }

        public int GetVisibleColumnsWidth()
        {
            return this.columns.Where(c => c.Visible && !c.Grouped).Sum(c => c.Width);
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)this.columns).CopyTo(array, index);
        }

        public IEnumerator<TreeListColumn> GetEnumerator()
        {
            return this.columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.columns.GetEnumerator();
        }
    }

    /// <summary>Groups of one level (the view's top groups, or a group's child groups).</summary>
    public class TreeListGroupCollection : ICollection, IEnumerable<TreeListGroup>
    {
        private readonly TreeListView treeListView;
        private List<TreeListGroup> groups = new List<TreeListGroup>();

        public TreeListGroupCollection(TreeListView treeListView)
        {
            this.treeListView = treeListView;
        }

        public int Count
        {
            get { return this.groups.Count; }
        }

        public TreeListGroup this[int index]
        {
            get { return this.groups[index]; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public int Add(TreeListGroup group)
        {
            this.groups.Add(group);
            return this.groups.Count - 1;
        }

        public void Clear()
        {
            this.groups.Clear();
        }

        /// <summary>Orders the groups by their value in the grouping column's SortDirection.</summary>
        public void ApplySort()
        {
            if (this.groups.Count == 0)
            {
                return;
            }

            TreeListColumn column = this.groups[0].Column;
            if (column == null || column.SortDirection == SortOrder.None)
            {
                return;
            }

            this.groups = (column.SortDirection == SortOrder.Ascending
                ? this.groups.OrderBy(g => g.SortValue, CellValueComparer.Instance)
                : this.groups.OrderByDescending(g => g.SortValue, CellValueComparer.Instance)).ToList();
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)this.groups).CopyTo(array, index);
        }

        public IEnumerator<TreeListGroup> GetEnumerator()
        {
            return this.groups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.groups.GetEnumerator();
        }
    }

    /// <summary>The selected rows or cells of a view.</summary>
    public class TreeListElementCollection : ICollection, IEnumerable<TreeListElement>
    {
        private readonly TreeListView treeListView;
        private readonly List<TreeListElement> elements = new List<TreeListElement>();

        public TreeListElementCollection(TreeListView treeListView)
        {
            this.treeListView = treeListView;
        }

        public int Count
        {
            get { return this.elements.Count; }
        }

        public TreeListElement this[int index]
        {
            get { return this.elements[index]; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public bool Contains(TreeListElement element)
        {
            return this.elements.Contains(element);
        }

        internal void Add(TreeListElement element)
        {
            if (!this.elements.Contains(element))
            {
                this.elements.Add(element);
            }
        }

        internal void Remove(TreeListElement element)
        {
            this.elements.Remove(element);
        }

        /// <summary>Unselects every element and empties the collection.</summary>
        public void ClearAndRemoveSelection()
        {
            foreach (TreeListElement element in this.elements)
            {
                element.IsSelected = false;
            }

            this.elements.Clear();
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)this.elements).CopyTo(array, index);
        }

        public IEnumerator<TreeListElement> GetEnumerator()
        {
            return this.elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.elements.GetEnumerator();
        }
    }

    /// <summary>The cells of a row; a cell's position is its column's Index.</summary>
    public class TreeListCellCollection : IEnumerable<TreeListCell>
    {
        private readonly TreeListRow row;
        private readonly List<TreeListCell> cells = new List<TreeListCell>();

        public TreeListCellCollection(TreeListRow row)
        {
            this.row = row;
        }

        public int Count
        {
            get { return this.cells.Count; }
        }

        public TreeListCell this[int index]
        {
            get { return this.cells[index]; }
            set
            {
                value.ParentRow = this.row;
                value.Index = index;
                this.cells[index] = value;
            }
        }

        /// <summary>The cell of the column with this Name, or null.</summary>
        public TreeListCell this[string columnName]
        {
            get
            {
                TreeListView view = this.row.TreeListView;
                if (view == null)
                {
                    return null;
                }

                foreach (TreeListColumn column in view.Columns)
                {
                    if (column.Name == columnName)
                    {
                        return this.row.GetCell(column.Index);
                    }
                }

                return null;
            }
        }

        public int Add(TreeListCell cell)
        {
            cell.ParentRow = this.row;
            cell.Index = this.cells.Count;
            this.cells.Add(cell);
            return cell.Index;
        }

        public void RemoveAt(int index)
        {
            this.cells.RemoveAt(index);
            for (int i = index; i < this.cells.Count; i++)
            {
                this.cells[i].Index = i;
            }
        }

        public IEnumerator<TreeListCell> GetEnumerator()
        {
            return this.cells.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.cells.GetEnumerator();
        }
    }
}
