namespace SYSALIN.Controls.Grid.Input
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using SYSALIN.Controls.Grid.Data;
    using SYSALIN.Controls.Grid.Editor;
    using SYSALIN.Controls.Grid.ScrollBar;

    /// <summary>
    /// Mouse selection: a click selects one row (or cell), Ctrl toggles, Shift and dragging select
    /// the range from the last clicked element. A press on an element of a multiple selection
    /// keeps the selection (for dragging) until the button is released.
    /// </summary>
    public class MouseInputHandler
    {
        private readonly TreeListView treeListView;
        private TreeListElement anchor;
        private TreeListElement pendingSingleSelect;

        public MouseInputHandler(TreeListView treeListView)
        {
            this.treeListView = treeListView;
        }

        public void ApplyMouseRowSelection(MouseEventArgs e, TreeListRow row, bool move)
        {
            this.ApplySelection(row, move, r => SelectionUtil.SelectRange(this.treeListView, (TreeListRow)this.anchor, r, -1));
        }

        public void ApplyMouseCellSelection(MouseEventArgs e, TreeListCell cell, bool move)
        {
            if (cell == null)
            {
                return;
            }

            this.ApplySelection(cell, move, c => this.SelectCellRange((TreeListCell)this.anchor, c));
        }

        public void ApplyMouseRowUpSelect(MouseEventArgs e, TreeListRow row)
        {
            this.ApplyPending(row);
        }

        public void ApplyMouseCellUpSelect(MouseEventArgs e, TreeListCell cell)
        {
            this.ApplyPending(cell);
        }

        /// <summary>Scrolls WheelSize pixels per wheel notch (WheelDelta units).</summary>
        public void ApplyMouseWheel(MouseEventArgs e)
        {
            VScrollBar bar = this.treeListView.VerticalScrollBar;
            if (!bar.Visible)
            {
                return;
            }

            int step = (int)Math.Round(e.Delta * (double)this.treeListView.VerticalScrollBar.WheelSize / this.treeListView.WheelDelta);
            this.treeListView.VerticalScrollBar.SetValueClamped(bar.Value - step);
        }

        private void ApplySelection<T>(T element, bool move, Action<T> selectRange) where T : TreeListElement
        {
            TreeListView view = this.treeListView;
            Keys modifiers = Control.ModifierKeys;
            if (move)
            {
                if (view.RangeSelect && this.anchor is T && this.anchor != element)
                {
                    this.pendingSingleSelect = null;
                    view.SelectedElements.ClearAndRemoveSelection();
                    selectRange(element);
                    view.ActiveElement = element;
                }

                return;
            }

            this.pendingSingleSelect = null;
            if (view.MultiSelect && (modifiers & Keys.Control) == Keys.Control)
            {
                SelectionUtil.SelectElement(element, !element.IsSelected, true);
                this.anchor = element;
            }
            else if (view.MultiSelect && view.RangeSelect && (modifiers & Keys.Shift) == Keys.Shift && this.anchor is T)
            {
                view.SelectedElements.ClearAndRemoveSelection();
                selectRange(element);
                view.ActiveElement = element;
            }
            else if (element.IsSelected && view.SelectedElements.Count > 1)
            {
                this.pendingSingleSelect = element;
                this.anchor = element;
                view.ActiveElement = element;
            }
            else
            {
                view.SelectedElements.ClearAndRemoveSelection();
                SelectionUtil.SelectElement(element, true, true);
                this.anchor = element;
            }
        }

        private void ApplyPending(TreeListElement element)
        {
            if (element != null && element == this.pendingSingleSelect)
            {
                this.treeListView.SelectedElements.ClearAndRemoveSelection();
                SelectionUtil.SelectElement(element, true, true);
            }

            this.pendingSingleSelect = null;
        }

        /// <summary>Selects the rectangle of cells between two cells (rows in display order, columns in screen order).</summary>
        private void SelectCellRange(TreeListCell from, TreeListCell to)
        {
            TreeListColumn fromColumn = from.ParentColumn;
            TreeListColumn toColumn = to.ParentColumn;
            if (fromColumn == null || toColumn == null)
            {
                return;
            }

            int low = Math.Min(fromColumn.VisibleIndex, toColumn.VisibleIndex);
            int high = Math.Max(fromColumn.VisibleIndex, toColumn.VisibleIndex);
            int[] columns = this.treeListView.Columns.Where(c => c.Visible && c.VisibleIndex >= low && c.VisibleIndex <= high).Select(c => c.Index).ToArray();
            foreach (int columnIndex in columns)
            {
                SelectionUtil.SelectRange(this.treeListView, from.ParentRow, to.ParentRow, columnIndex);
            }
        }
    }

    /// <summary>
    /// Keys of the grid: arrows move the selection, Home/End go to the first/last row, PageUp and
    /// PageDown scroll a page, Ctrl+A selects all, F2 edits; Enter/Escape apply or cancel an edit.
    /// </summary>
    public class KeyboardInputHandler
    {
        private readonly TreeListView treeListView;

        public KeyboardInputHandler(TreeListView treeListView)
        {
            this.treeListView = treeListView;
        }

        public bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            TreeListView view = this.treeListView;
            if (view.InEditMode)
            {
                if (keyData == Keys.Enter)
                {
                    view.ApplyEdit();
                    return true;
                }

                if (keyData == Keys.Escape)
                {
                    view.HideEditor();
                    return true;
                }

                return false;
            }

            if (view.InFilterMode)
            {
                return false;
            }

            Keys key = keyData & Keys.KeyCode;
            bool control = (keyData & Keys.Control) == Keys.Control;
            switch (key)
            {
                case Keys.Up:
                    return this.MoveVertical(false);
                case Keys.Down:
                    return this.MoveVertical(true);
                case Keys.Left:
                    return this.MoveHorizontal(false);
                case Keys.Right:
                    return this.MoveHorizontal(true);
                case Keys.Home:
                    return this.MoveTo(view.GetFirstUnfilteredRow());
                case Keys.End:
                    return this.MoveTo(this.GetLastShownRow());
                case Keys.PageUp:
                    view.ScrollPageUp();
                    return true;
                case Keys.PageDown:
                    view.ScrollPageDown();
                    return true;
                case Keys.A:
                    if (control && view.MultiSelect)
                    {
                        view.SelectAll();
                        return true;
                    }

                    return false;
                case Keys.F2:
                    view.BeginEdit(false);
                    return true;
            }

            return false;
        }

        /// <summary>Typing on an editable active cell opens its editor with the typed character.</summary>
        public void OnKeyPress(KeyPressEventArgs e)
        {
            TreeListCell cell = this.treeListView.ActiveElement as TreeListCell;
            if (cell == null || char.IsControl(e.KeyChar) || cell.ParentColumn == null || !cell.ParentColumn.AllowEdit)
            {
                return;
            }

            this.treeListView.BeginEdit(false);
            ITreeListEditor editor = this.treeListView.GetCurrentEditor();
            if (editor != null)
            {
                editor.Data = e.KeyChar.ToString();
                TextBox textBox = editor as TextBox;
                if (textBox != null)
                {
                    textBox.SelectionStart = textBox.TextLength;
                }

                e.Handled = true;
            }
        }

        /// <summary>Scrolls horizontally until the cell's column is inside the data area.</summary>
        public bool ScrollAlignLeft(TreeListCell cell)
        {
            TreeListColumn column = cell == null ? null : cell.ParentColumn;
            HScrollBar bar = this.treeListView.HorizontalScrollBar;
            if (column == null || !bar.Visible || column.Bounds.IsEmpty)
            {
                return false;
            }

            System.Drawing.Rectangle data = this.treeListView.GetRenderContext().Data;
            int value = bar.Value;
            if (column.Bounds.Left < data.Left || column.Bounds.Width > data.Width)
            {
                value -= data.Left - column.Bounds.Left;
            }
            else if (column.Bounds.Right > data.Right)
            {
                value += column.Bounds.Right - data.Right;
            }

            return bar.SetValueClamped(value);
        }

        /// <summary>Scrolls vertically until the cell's row is inside the data area.</summary>
        public bool ScrollAlignTop(TreeListCell cell)
        {
            return cell != null && this.ScrollAlignTop(cell.ParentRow);
        }

        public bool ScrollAlignTop(TreeListRow row)
        {
            VScrollBar bar = this.treeListView.VerticalScrollBar;
            if (row == null || row is TreeListFilterRow || !bar.Visible)
            {
                return false;
            }

            System.Drawing.Rectangle data = this.treeListView.GetRenderContext().Data;
            int top = row.PositionY - bar.Value;
            int value = bar.Value;
            if (top < data.Top)
            {
                value = row.PositionY - data.Top;
            }
            else if (top + row.Height > data.Bottom)
            {
                value = row.PositionY + row.Height - data.Bottom;
            }

            return this.treeListView.VerticalScrollBar.SetValueClamped(value);
        }

        private TreeListRow GetActiveRow()
        {
            TreeListElement active = this.treeListView.ActiveElement;
            TreeListRow row = active as TreeListRow ?? (active is TreeListCell ? ((TreeListCell)active).ParentRow : null);
            return row is TreeListFilterRow ? null : row;
        }

        private TreeListRow GetLastShownRow()
        {
            TreeListRow row = this.treeListView.GetFirstUnfilteredRow();
            while (row != null && row.NextRow != null)
            {
                row = row.NextRow;
            }

            return row;
        }

        private bool MoveVertical(bool down)
        {
            TreeListRow row = this.GetActiveRow();
            TreeListRow target = row == null ? this.treeListView.GetFirstVisibleRow() : (down ? row.NextRow : row.PreviousRow);
            return this.MoveTo(target ?? row);
        }

        private bool MoveTo(TreeListRow target)
        {
            TreeListView view = this.treeListView;
            if (target == null)
            {
                return true;
            }

            if (view.SelectionType == SelectionType.Row)
            {
                SelectionUtil.ApplySingleRowSelect(view, target);
            }
            else
            {
                TreeListCell active = view.ActiveElement as TreeListCell;
                TreeListColumn column = active != null ? active.ParentColumn : view.GetFirstVisibleColumn();
                SelectionUtil.ApplySingleCellSelect(view, target.GetCell(column));
            }

            this.ScrollAlignTop(target);
            view.Invalidate();
            return true;
        }

        private bool MoveHorizontal(bool right)
        {
            TreeListView view = this.treeListView;
            TreeListCell active = view.ActiveElement as TreeListCell;
            if (view.SelectionType != SelectionType.Cell || active == null || active.ParentColumn == null)
            {
                return false;
            }

            TreeListColumn[] shown = view.Columns.SortedColumns.Where(c => c.Visible && !c.Grouped).ToArray();
            int position = Array.IndexOf(shown, active.ParentColumn) + (right ? 1 : -1);
            if (position < 0 || position >= shown.Length)
            {
                return true;
            }

            TreeListCell target = active.ParentRow.GetCell(shown[position]);
            SelectionUtil.ApplySingleCellSelect(view, target);
            this.ScrollAlignLeft(target);
            view.Invalidate();
            return true;
        }
    }

    /// <summary>Column and row resizing by dragging a header edge; the size is set on release.</summary>
    public class ElementResizeHandler
    {
        private readonly TreeListView treeListView;

        public ElementResizeHandler(TreeListView treeListView)
        {
            this.treeListView = treeListView;
        }

        public TreeListColumn CurrentResizeColumn { get; set; }

        public TreeListRow CurrentResizeRow { get; set; }

        public bool IsResizeElementSet
        {
            get { return this.CurrentResizeColumn != null || this.CurrentResizeRow != null; }
        }

        /// <summary>Gives the column being resized the width up to x (MinWidth at least).</summary>
        public void CheckForNextColumnWidths(int x, bool rightToLeft)
        {
            TreeListColumn column = this.CurrentResizeColumn;
            if (column == null)
            {
                return;
            }

            int width = rightToLeft ? column.Bounds.Right - x : x - column.Bounds.Left;
            column.Width = Math.Max(width, column.MinWidth);
        }

        /// <summary>Gives the row being resized the height up to y (at least 5 pixels).</summary>
        public void CheckForNewRowHeight(int y)
        {
            TreeListRow row = this.CurrentResizeRow;
            if (row == null)
            {
                return;
            }

            row.Height = Math.Max(5, y - row.Bounds.Top);
            this.treeListView.Invalidate();
        }

        public void Clear()
        {
            this.CurrentResizeColumn = null;
            this.CurrentResizeRow = null;
        }
    }
}
