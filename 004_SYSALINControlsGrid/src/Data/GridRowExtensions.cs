namespace SYSALIN.Controls.Grid.Data
{
    using System.Collections.Generic;
    using System.Linq;

    public static class GridRowExtensions
    {
        /// <summary>
        /// Returns default(T) for a null row, an unbound row, or a source that is not
        /// IEnumerable&lt;T&gt;. Otherwise it returns the item at BoundIndex in the source.
        /// </summary>
        public static T GetRowSourceObject<T>(this TreeListRow row)
        {
            if (row == null) return default(T);
            if (row.BoundIndex != null)
            {
                if (row.TreeListView.DataSource is IEnumerable<T>)
                {
                    return (row.TreeListView.DataSource as IEnumerable<T>).ElementAt((int) row.BoundIndex);
                }
                return default(T);
            }
            return default(T);
        }

        // helper method to determine if cell is said to be editable (not code editable(!)
        public static bool IsCellEditingAllowed(this TreeListCell cell)
        {
            if (cell == null) return false; // for whatever reason a null cell was passed in
            // Checkbox columns report through AllowCellEditing, because their AllowEdit is always
            // kept false.
            if (cell.ParentColumn is SYSALIN.Controls.Grid.Columns.TreeListCheckBoxColumn2)
            {
                return !((SYSALIN.Controls.Grid.Columns.TreeListCheckBoxColumn2)cell.ParentColumn).AllowCellEditing;
            }
            return !cell.ParentColumn.AllowEdit;
        }
    }
}
