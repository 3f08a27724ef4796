namespace SYSALIN.Controls.Grid.Data
{
    /// <summary>The kind of element a hit test found; None when the point is on no element.</summary>
    public enum TreeListElementType
    {
        None,
        ColumnHeader,
        Group,
        GroupHeader,
        Row,
        RowColumnHeader,
        RowDetailsExpansionIndicator,
        RowHeader
    }

    /// <summary>Whether clicks select whole rows or single cells.</summary>
    public enum SelectionType
    {
        Row,
        Cell
    }

    /// <summary>
    /// How column widths follow the grid width. Only Proportional stretches the columns to fill
    /// the data area; the other modes keep the widths the columns are given.
    /// </summary>
    public enum ColumnAdjustMode
    {
        Absolute,
        Proportional,
        AdjustVisible,
        AdjustFixedWidth
    }
}
