/*
 * Extension helpers that map a row back to its item in the bound data source and test a cell's
 * column editing flags.
 */
using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Controls.Grid.Data
{
	public static class PfGridRowExtensions
    {
        /// <summary>
        /// An unbound row, or a data source that is not IEnumerable&lt;T&gt;, gives default(T).
        /// </summary>
        public static T GetRowSourceObject<T>(this TreeListRow row)
        {
            if (row.BoundIndex.HasValue)
            {
                if(row.TreeListView.DataSource is IEnumerable<T>)
                {
                    var collectionObjects = row.TreeListView.DataSource as IEnumerable<T>;
                    return collectionObjects.ElementAt((int)row.BoundIndex);
                }
                
                return default(T);
            }
            else
            {
                return default(T);
            }            
        }


        /// <summary>
        /// Returns true when the column's flag is off: AllowCellEditing for a
        /// TreeListCheckBoxColumnEx, AllowEdit for any other column.
        /// </summary>
        public static bool IsCellEditingAllowed(this TreeListCell cell)
        {
            return !(cell.ParentColumn is Columns.TreeListCheckBoxColumnEx) && !cell.ParentColumn.AllowEdit
                || (cell.ParentColumn is Columns.TreeListCheckBoxColumnEx) && !(cell.ParentColumn as Columns.TreeListCheckBoxColumnEx).AllowCellEditing;
        }
    }
}
