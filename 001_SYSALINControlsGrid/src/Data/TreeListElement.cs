namespace SYSALIN.Controls.Grid.Data
{
    using System.Drawing;

    /// <summary>Base of every selectable part of the grid: rows, cells, columns and groups.</summary>
    public class TreeListElement
    {
        /// <summary>Set through SelectionUtil, which also keeps TreeListView.SelectedElements in step.</summary>
        public bool IsSelected { get; set; }
    }

    /// <summary>The result of TreeListView.HitTest.</summary>
    public class HitTestData
    {
        public HitTestData()
        {
            this.ColIndex = -1;
            this.RowIndex = -1;
        }

        public TreeListElement Element { get; set; }

        public TreeListElementType ElementType { get; set; }

        public int ColIndex { get; set; }

        public int RowIndex { get; set; }
    }

    /// <summary>
    /// The details area under a row, painted by the TreeListView.RowDetailsPaint handler. Height is
    /// the whole area including the expansion indicator.
    /// </summary>
    public class RowDetails
    {
        public RowDetails()
        {
            this.ExpansionIndicatorHeight = 8;
            this.Height = 60;
        }

        public int ExpansionIndicatorHeight { get; set; }

        public int Height { get; set; }

        public bool IsExpanded { get; set; }
    }
}
