namespace SYSALIN.Controls.Grid.Data
{
    using System.Collections.Generic;
    using SYSALIN.Controls.Grid.Events;

    /// <summary>Selection changes, keeping IsSelected, SelectedElements and ActiveElement in step.</summary>
    public static class SelectionUtil
    {
        /// <summary>
        /// Selects or unselects one element. BeforeSelectionChange may cancel; AfterSelectionChange
        /// follows. With makeActive the element also becomes the view's ActiveElement.
        /// </summary>
        public static void SelectElement(TreeListElement element, bool selected, bool makeActive)
        {
            TreeListView view = GetView(element);
            if (view == null)
            {
                element.IsSelected = selected;
                return;
            }

            TreeListElementCancelEventArgs before = new TreeListElementCancelEventArgs(view, element);
            view.OnBeforeSelectionChange(before);
            if (before.Cancel)
            {
                return;
            }

            element.IsSelected = selected;
            if (selected)
            {
                view.SelectedElements.Add(element);
            }
            else
            {
                view.SelectedElements.Remove(element);
            }

            if (makeActive)
            {
                view.ActiveElement = element;
            }

            view.OnAfterSelectionChanged(new TreeListElementEventArgs(view, element));
            view.Invalidate();
        }

        /// <summary>Makes the cell the only selected element and the active one.</summary>
        public static void ApplySingleCellSelect(TreeListView view, TreeListCell cell)
        {
            if (cell == null)
            {
                return;
            }

            view.SelectedElements.ClearAndRemoveSelection();
            SelectElement(cell, true, true);
        }

        /// <summary>Makes the row the only selected element and the active one.</summary>
        public static void ApplySingleRowSelect(TreeListView view, TreeListRow row)
        {
            if (row == null)
            {
                return;
            }

            view.SelectedElements.ClearAndRemoveSelection();
            SelectElement(row, true, true);
        }

        /// <summary>Selects (or unselects) all rows that are not filtered out, children of expanded rows too.</summary>
        public static void SelectRows(TreeListRowCollection rows, bool selected)
        {
            foreach (TreeListRow row in rows)
            {
                if (!row.Visible)
                {
                    continue;
                }

                SetSelected(row.TreeListView, row, selected);
                if (row.HasChildren && row.IsExpanded)
                {
                    SelectRows(row.Children, selected);
                }
            }
        }

        /// <summary>Selects (or unselects) every cell of the rows that are not filtered out.</summary>
        public static void SelectCells(TreeListRowCollection rows, bool selected)
        {
            foreach (TreeListRow row in rows)
            {
                if (!row.Visible)
                {
                    continue;
                }

                foreach (TreeListCell cell in row.Cells)
                {
                    SetSelected(row.TreeListView, cell, selected);
                }

                if (row.HasChildren && row.IsExpanded)
                {
                    SelectCells(row.Children, selected);
                }
            }
        }

        /// <summary>
        /// Selects the rows shown from one row to another (either order) in display order, or
        /// with a column index the cells of that column in those rows.
        /// </summary>
        public static void SelectRange(TreeListView view, TreeListRow from, TreeListRow to, int columnIndex)
        {
            if (from == null || to == null)
            {
                return;
            }

            if (from.SelectionIndex > to.SelectionIndex)
            {
                TreeListRow swap = from;
                from = to;
                to = swap;
            }

            for (TreeListRow row = from; row != null; row = row.NextRow)
            {
                TreeListElement element = columnIndex < 0 ? (TreeListElement)row : row.GetCell(columnIndex);
                if (element != null)
                {
                    SetSelected(view, element, true);
                }

                if (row == to)
                {
                    break;
                }
            }

            view.Invalidate();
        }

        /// <summary>Removes a row and its cells from the selection (used when the row is removed).</summary>
        internal static void Deselect(TreeListView view, TreeListRow row)
        {
            SetSelected(view, row, false);
            foreach (TreeListCell cell in row.Cells)
            {
                SetSelected(view, cell, false);
            }

            if (view.ActiveElement == row || (view.ActiveElement is TreeListCell && ((TreeListCell)view.ActiveElement).ParentRow == row))
            {
                view.ActiveElement = null;
            }
        }

        private static void SetSelected(TreeListView view, TreeListElement element, bool selected)
        {
            element.IsSelected = selected;
            if (view == null)
            {
                return;
            }

            if (selected)
            {
                view.SelectedElements.Add(element);
            }
            else
            {
                view.SelectedElements.Remove(element);
            }
        }

        internal static TreeListView GetView(TreeListElement element)
        {
            if (element is TreeListRow)
            {
                return ((TreeListRow)element).TreeListView;
            }

            if (element is TreeListCell)
            {
                return ((TreeListCell)element).TreeListView;
            }

            if (element is TreeListColumn)
            {
                return ((TreeListColumn)element).TreeListView;
            }

            return null;
        }
    }

    /// <summary>Finds where a row lies in the unscrolled list (for scrolling it into view).</summary>
    public static class TreeElementUtil
    {
        /// <summary>Adds group header heights and the heights of rows before the row, through expanded groups.</summary>
        public static void FindYPosInGroups(TreeListRow row, TreeListGroupCollection groups, int groupHeight, ref int yPos, ref bool done)
        {
            foreach (TreeListGroup group in groups)
            {
                if (done)
                {
                    return;
                }

                yPos += groupHeight;
                if (!group.IsExpanded)
                {
                    continue;
                }

                if (group.Rows != null)
                {
                    FindYPosInRows(row, group.Rows, ref yPos, ref done);
                }

                FindYPosInGroups(row, group.Children, groupHeight, ref yPos, ref done);
            }
        }

        /// <summary>Adds the heights of the shown rows before the row; done is set when it is reached.</summary>
        public static void FindYPosInRows(TreeListRow row, TreeListRowCollection rows, ref int yPos, ref bool done)
        {
            if (rows == null)
            {
                return;
            }

            foreach (TreeListRow current in rows)
            {
                if (done)
                {
                    return;
                }

                if (current == row)
                {
                    done = true;
                    return;
                }

                if (!current.Visible)
                {
                    continue;
                }

                yPos += current.Height;
                if (current.HasChildren && current.IsExpanded)
                {
                    FindYPosInRows(row, current.Children, ref yPos, ref done);
                }
            }
        }
    }
}
