using System.Drawing.Design;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Cells;

namespace SYSALIN.Controls.Grid.Columns
{
    /// <summary>
    /// This class represents a check box column type.  It is suitable for
    /// any set of related data that exposes its cell values as boolean
    /// types.  It defaults its <c>CellType</c> value to be a 
    /// <c>CheckBoxCell</c> object.
    /// </summary>
    public class TreeListCheckBoxColumn2 : BoolImageColumn
    {
        #region Fields
        /// <summary>
        /// False by default, so cells in a new column stay read-only until this is set.
        /// </summary>
        private bool mAllowCellEditing = false;
        #endregion

        #region Constructors

        /// <summary>
        /// The class constructor.
        /// </summary>
        public TreeListCheckBoxColumn2()
            : base()
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// This property let's the user set or get whether the cell is able to edited
        /// </summary>
        public bool AllowCellEditing
        {
            // CheckBoxCell2 looks this property up by name through reflection, so renaming it
            // turns toggling off, and it must stay bool for the cast there.
            get { return mAllowCellEditing; }
            set { mAllowCellEditing = value; }

        }

        /// <summary>
        /// This method creates and returns to the caller a <c>TreeListCell</c>
        /// or subclass instance that is specific to this column type.
        /// </summary>
        /// <returns>A reference to the new cell.</returns>
        public override TreeListCell CreateTreeListCell()
        {
            // create the new cell
            return new CheckBoxCell2();
        }
        #endregion
    }
}
