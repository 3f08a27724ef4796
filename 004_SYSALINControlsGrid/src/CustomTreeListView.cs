/*
 * Extends a tree list grid with its own right-click handling, a header menu and a conversion of
 * Boolean-bound columns into check box columns after data binding. The constructor turns off the
 * base customize menu and builds a header menu with two items: one toggles the group box and one
 * opens a column chooser dialog. Setting RowContextMenu clears the control's own ContextMenuStrip,
 * so OnMouseClick alone uses hit-testing to pick the header menu or the row menu. The edit-mode
 * helpers keep AllowEdit false on check box columns and put the flag in AllowCellEditing instead.
 * Double buffering and the message filter cut background repaints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Cells;
using SYSALIN.Controls.Grid.Columns;
using SYSALIN.Controls.Grid.Data;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace SYSALIN.Controls.Grid
{
    public class CustomTreeListView : TreeListView
    {
        #region Private Member Variables
        /// <summary>
        /// Row menu; OnMouseClick shows it, because the setter keeps it out of the control's
        /// ContextMenuStrip.
        /// </summary>
        private ContextMenuStrip m_ContextMenu;
        private ContextMenuStrip m_CustomizeGridMenu;

        #endregion

        public CustomTreeListView()
        {
            // This view's own customise menu replaces the base one, so a header right-click opens one menu.
            CustomizeMenuEnabled = false;
            // Item order matters: OnShowCustomizationMenu rewrites the text of Items[0], so the
            // group box toggle must stay the first item added.
            CustomizeGridMenu = new ContextMenuStrip();
            CustomizeGridMenu.Opened += OnShowCustomizationMenu;
            ToolStripItem showGroupByBox = CustomizeGridMenu.Items.Add(Resources2.GetMessageFour());
            // Flips ShowGroupBox, then sets the item text to the message that matches the new
            // state.
            showGroupByBox.Click += (sender, e) =>
            {
                ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
                ShowGroupBox = !ShowGroupBox;
                menuItem.Text = ShowGroupBox ? Resources2.GetMessageThree() : Resources2.GetMessageFour();
            };
            ToolStripItem customizeGrid = CustomizeGridMenu.Items.Add(Resources2.GetMessageOne());
            customizeGrid.Click += (sender, e) => ShowCustomizeMenu(Resources2.GetMessageTwo(), FormStartPosition.CenterParent);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Without this style the override of OnNotifyMessage below would not be called.
            SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        public ContextMenuStrip CustomizeGridMenu
        {
            get { return m_CustomizeGridMenu; }
            private set { m_CustomizeGridMenu = value; }
        }

        public ContextMenuStrip RowContextMenu
        {
            get { return m_ContextMenu; }
            set
            {
                m_ContextMenu = value;
                ContextMenuStrip = null; // set this menu to null so native code won't pop it up before hit-test code can help determine if the right-click occurred on the row, or on a column header (in cases of drop-down menus defined for both)
            }
        }

        /// <summary>
        /// Applies to every column; check box columns keep AllowEdit false and take the flag
        /// through AllowCellEditing.
        /// </summary>
        public void SetAllColumnsEditMode(bool allowEdit)
        {
            foreach (TreeListColumn treeListColumn in Columns)
            {
                TreeListCheckBoxColumn2 checkBoxColumn2 = treeListColumn as TreeListCheckBoxColumn2;
                if (checkBoxColumn2 != null)
                {
                    checkBoxColumn2.AllowEdit = false;
                    checkBoxColumn2.AllowCellEditing = allowEdit;
                }
                else
                {
                    treeListColumn.AllowEdit = allowEdit;
                }
            }
        }

        /// <summary>
        /// Matches the bound property name case-insensitively and changes only the first matching
        /// column; if no column matches, nothing changes.
        /// </summary>
        public void SetColumnEditMode(string boundPropertyName, bool allowEdit)
        {
            foreach (TreeListColumn treeListColumn in Columns)
            {
                if (treeListColumn.DataPropertyName.Equals(boundPropertyName, StringComparison.OrdinalIgnoreCase))
                {
                    TreeListCheckBoxColumn2 checkBoxColumn2 = treeListColumn as TreeListCheckBoxColumn2;
                    if (checkBoxColumn2 != null)
                    {
                        checkBoxColumn2.AllowEdit = false;
                        checkBoxColumn2.AllowCellEditing = allowEdit;
                    }
                    else
                    {
                        treeListColumn.AllowEdit = allowEdit;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Columns are converted before the base call, so the base handling sees the final column
        /// set.
        /// </summary>
        public override void OnDataBindingComplete(System.ComponentModel.ListChangedType listChangedType)
        {
            SetColumnTypesToCustomCheckBoxColumn();
            base.OnDataBindingComplete(listChangedType);
        }

        protected override void OnNotifyMessage(Message m)
        {
            //Filter out the WM_ERASEBKGND message
            if (m.Msg != 0x14)
                base.OnNotifyMessage(m);
        }
        
        /// <summary>
        /// On a right-click, a header hit opens the customize menu if it has items. A row hit
        /// selects that row and opens the row menu. Any other element, or empty space, opens the
        /// row menu if one is set. The base handler runs in every case.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if ((e != null) && (e.Button == System.Windows.Forms.MouseButtons.Right))
            {
                var hitTestElement = HitTest(e.X, e.Y).Element; // HitTest seems to do all the heavy lifting to determine if a column or row are under the mouse cursor
                if (hitTestElement != null)
                {
                    if (hitTestElement is TreeListColumn)
                    {
                        if (CustomizeGridMenu.Items.Count > 0) CustomizeGridMenu.Show(PointToScreen(e.Location));
                    }
                    else if (RowContextMenu != null)
                    {
                        if (hitTestElement is TreeListRow)
                        {
                            // In single-select mode the earlier selection is cleared first, so the
                            // row under the cursor becomes the only selected element.
                            if (!MultiSelect)
                            {
                                SelectedElements.ClearAndRemoveSelection();
                            }
                            SelectElement(hitTestElement);
                        }
                        RowContextMenu.Show(PointToScreen(e.Location));
                    }
                }
                else if (RowContextMenu != null)
                {
                    RowContextMenu.Show(PointToScreen(e.Location));
                }
            }
            base.OnMouseClick(e);
        }

        #region Private Methods

        private void OnShowCustomizationMenu(object sender, EventArgs e)
        {
            ContextMenuStrip menu = sender as ContextMenuStrip;
            // Refreshes the first item's text each time the menu opens, so it matches ShowGroupBox
            // even if that was changed elsewhere.
            if (((menu != null) && (menu.Items.Count > 0))) menu.Items[0].Text = ShowGroupBox ? Resources2.GetMessageThree() : Resources2.GetMessageFour();
        }

        /// <summary>
        /// Helper method to convert the ALL columns that belong to a boolean field within the bound
        /// object to <see cref="TreeListCheckBoxColumn2"/> and set up each of those respective cell's
        /// values to match that of said bound object's property
        /// </summary>
        private void SetColumnTypesToCustomCheckBoxColumn()
        {
            // Runs only when the data source is an IEnumerable<object>, such as a list of a
            // reference type; a list of value types does not pass this check.
            if ((Columns.Count > 0) && (DataSource is IEnumerable<object>))
            {
                
                int columnCount = 0;
                int actualCount = Columns.Count;
                List<TreeListColumn> columnsToRemove = new List<TreeListColumn>();
                // actualCount is captured before the loop, so columns appended inside the loop are
                // not visited again.
                for (; columnCount < actualCount; columnCount++)
                {
                    if (!(Columns[columnCount] is TreeListCheckBoxColumn2))
                    {
                        PropertyInfo property = null;
                        // Takes the element type from the first generic IEnumerable<> interface
                        // found and looks the column's property up by exact, case-sensitive name.
                        foreach (Type t in DataSource.GetType().GetInterfaces())
                        {
                            if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(IEnumerable<>)))
                            {
                                Type entityType = t.GetGenericArguments()[0];
                                foreach (PropertyInfo propertyInfo in entityType.GetProperties())
                                {
                                    if (propertyInfo.Name == Columns[columnCount].DataPropertyName)
                                    {
                                        property = propertyInfo;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        // A column is converted only when its bound property is exactly bool; a
                        // nullable bool property is left alone.
                        if ((property != null) && (property.PropertyType == typeof (Boolean)))
                        {
                            // The new column is appended at the end, and each row also gets a new
                            // cell at the end, so cell positions keep lining up with column
                            // positions.
                            int index = Columns.Add(new TreeListCheckBoxColumn2());
                            TreeListCheckBoxColumn2 tcb = Columns[index] as TreeListCheckBoxColumn2;
                            if (tcb != null)
                            {
                                tcb.DataPropertyName = Columns[columnCount].DataPropertyName;
                                tcb.Text = Columns[columnCount].Text;
                                tcb.AlignCellHorizontal = StringAlignment.Center;
                                tcb.AlignHeaderHorizontal = StringAlignment.Center;
                                tcb.AllowCellEditing = true;
                                tcb.AllowEdit = false;

                                foreach (TreeListRow row in Rows)
                                {
                                    // Takes the row's source object by its bound index; ElementAt
                                    // walks the sequence to reach it.
                                    var value = (DataSource as IEnumerable<object>).ElementAt((int) row.BoundIndex);
                                    PropertyInfo prop = value.GetType().GetProperty(Columns[columnCount].DataPropertyName);
                                    // The check box is unchecked when the runtime object has no
                                    // property with that name.
                                    row.Cells.Add(new CheckBoxCell2((prop != null) && ((bool) prop.GetValue(value, null))));
                                }

                                // The old column is only queued here; removing it now would shift
                                // Columns[columnCount] for the rest of the loop.
                                columnsToRemove.Add(Columns[columnCount]);
                            }
                        }
                    }
                }

                // Now remove the old boolean columns
                if (columnsToRemove.Count > 0)
                {
                    // Example: with columns A, B (bool) and C, the loop appends B2 at index 3.
                    // Removal then deletes cell 1 from each row and then column B, so B2 ends up
                    // at index 2 next to its cells.
                    foreach (var toRemove in columnsToRemove)
                    {
                        // this will cause the Item at [x, index] values to change on the remaining 
                        // data cells, but we don't really care since we access them based on already
                        // finding the row and column (to mean "the row and column that is currently there,
                        // regardless of index).
                        foreach (TreeListRow row in Rows)
                        {
                            // Cells are removed at the column's current Index before the column
                            // itself is removed, while that index still points to it.
                            row.Cells.RemoveAt(toRemove.Index);
                        }

                        Columns.Remove(toRemove);
                    }
                }
                
            }
        }

        private void ShowCustomizeMenu(string title, FormStartPosition loc)
        {
            // The dialog is modal; the form is disposed by the using block and the chooser control
            // in the finally block, even if setup throws.
            using (var cf = new ColumnChooserForm())
            {
                var c = new ColumnChooserControl();

                try
                {
                    cf.SetColumnChooser(c, this);
                    cf.ShowIcon = false;
                    cf.ControlBox = false;
                    cf.Text = title;
                    cf.StartPosition = loc;
                    cf.ShowDialog();
                }
                finally
                {
                    c.Dispose();
                }
            }
        }

        #endregion
    }
}
