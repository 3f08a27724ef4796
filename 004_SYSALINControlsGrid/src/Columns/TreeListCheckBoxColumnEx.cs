/*
 * Column with an AllowCellEditing switch, which the grid's editing check reads, and which creates
 * checkbox cells for its rows.
 */
namespace SYSALIN.Controls.Grid.Columns
{
	public class TreeListCheckBoxColumnEx : BoolImageColumn 
	{
		public TreeListCheckBoxColumnEx() 
		{
        }

        private bool allowCellEditing;
        public bool AllowCellEditing
        {
            get { return allowCellEditing; }
            set { allowCellEditing = value; }
        }

		public override Data.TreeListCell CreateTreeListCell()
		{
			return new Cells.CheckBoxCell();
		}
	}
}
