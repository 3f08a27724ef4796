using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Cells
{
    /// <summary>
    /// This class represents a checkbox cells that will display the value
    /// associated with the underlying tree cell as an editable boolean
    /// value.
    /// </summary>
    public class CheckBoxCell2 : BoolImageCell
    {
        #region Constructors

        /// <summary>
        /// This constructor is called when the checkbox cell is to display
        /// and edit a <see cref="false"/> boolean value.
        /// </summary>
        public CheckBoxCell2()
            : this(false)
        {
        }


        /// <summary>
        /// This constructor is called when the checkbox cell is to display
        /// and edit a boolean value other than <see cref="false"/>.
        /// </summary>
        public CheckBoxCell2(bool value)
            : base(value)
        {
        }


        #endregion
        #region Public Methods

        /// <summary>
        /// This handler checks for editability, and toggles the cell value
        /// if the <c>ParentColumn</c> is editable.
        /// </summary>
        public override void OnMouseDown(MouseEventArgs e)
        {
            // Read by reflection, so any column type with a boolean AllowCellEditing property
            // allows toggling, and a column without one leaves the cell read-only.
            PropertyInfo prop = ParentColumn.GetType().GetProperty("AllowCellEditing");
            bool AllowCellEditing = prop != null ? (bool)prop.GetValue(ParentColumn, null) : false;


            if (AllowCellEditing)
            {
                // Only an object-enumerable data source has its bound item updated; otherwise just
                // the cell value flips.
                if (this.TreeListView.DataSource is IEnumerable<object>)
                {
                    IEnumerable<object> src = this.TreeListView.DataSource as IEnumerable<object>;
                    var item = src.ElementAt(base.ParentRow.BoundIndex.Value);
                    PropertyInfo itemprop = item.GetType().GetProperty(base.ParentColumn.DataPropertyName);
                    if (itemprop != null)
                    {
                        // Written before Value flips, so the item and the cell both get the
                        // negation of the old value, e.g. true becomes false in each.
                        itemprop.SetValue(item, !(bool)Value, null);
                    }
                }
                Value = !(bool)Value;
                TreeListView.Invalidate();
            }
        }
        #endregion
    }
}
