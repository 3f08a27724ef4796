/*
 * Toggles a boolean image cell on mouse down when its column allows editing, writing the new value
 * to both the bound source object and the cell, then repainting the grid.
 */
using System.Collections.Generic; 
using System.Linq; 
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Cells
{
	public class CheckBoxCellEx : BoolImageCell 
	{
		public CheckBoxCellEx() : this(false) 
		{
		}

		public CheckBoxCellEx(bool value) : base(value) 
		{
		}

		public override void OnMouseDown(MouseEventArgs e)
		{
            // Reads the column's editing flag by reflection, so a column type without that
            // property leaves editing off.
            var property = ParentColumn.GetType().GetProperty(a.ac(-595199828));
            var allowCellEditing = property != null ? (bool)property.GetValue(ParentColumn,null) : false;

			if (allowCellEditing) {
				if (TreeListView.DataSource is IEnumerable<object>) {
					var rowsObjects = TreeListView.DataSource as IEnumerable<object>;
                    var obj = rowsObjects.ElementAt((int)ParentRow.BoundIndex);
					var isCollectionObjectsRow = obj.GetType().GetProperty(ParentColumn.DataPropertyName);
					
					if(isCollectionObjectsRow != null)
				  		isCollectionObjectsRow.SetValue(obj, !(bool)Value , null);
				}

				Value = !(bool)Value;
				TreeListView.Invalidate();
			}
		}
	}
}
