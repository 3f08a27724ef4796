namespace SYSALIN.Controls.Grid.Columns
{
    using System;
    using SYSALIN.Controls.Grid.Cells;
    using SYSALIN.Controls.Grid.Data;

    /// <summary>A column of ImageCells.</summary>
    public class TreeListImageColumn : TreeListColumn
    {
        public override TreeListCell CreateTreeListCell()
        {
            return new ImageCell();
        }
    }

    /// <summary>A column of DateTimeCells shown with the column's FormatString.</summary>
    public class TreeListDateTimeColumn : TreeListColumn
    {
        public override TreeListCell CreateTreeListCell()
        {
            return new DateTimeCell(DateTime.MinValue, this.FormatString);
        }
    }

    /// <summary>A column of BoolImageCells (check boxes).</summary>
    public class BoolImageColumn : TreeListColumn
    {
        public override TreeListCell CreateTreeListCell()
        {
            return new BoolImageCell(false);
        }
    }
}
