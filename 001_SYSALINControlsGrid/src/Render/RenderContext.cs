namespace SYSALIN.Controls.Grid.Render
{
    using System.Collections.Generic;
    using System.Drawing;
    using SYSALIN.Controls.Grid.Data;
    using SYSALIN.Controls.Grid.ScrollBar;
    using SYSALIN.Controls.Grid.Summary;

    /// <summary>
    /// The areas of a grid from the last layout. Fields, not properties, because the view
    /// adjusts single sizes in place (e.g. Data.Height -= ...).
    /// </summary>
    public class RenderContext
    {
        public Rectangle Inside;
        public Rectangle ClientRectangle;
        public Rectangle GroupBox;
        public Rectangle ColumnHeaders;
        public Rectangle RowColumnHeader;
        public Rectangle RowHeaders;
        public Rectangle FilterRow;
        public Rectangle Data;
        public Rectangle SummaryRow;
        public bool ColumnHeadersVisible = true;
        public bool RowHeadersVisible = true;
        public bool Dirty = true;
        public int ScrollbarOffsetX;
        public int ScrollbarOffsetY;

        public RenderContext()
        {
        }

        public RenderContext(RenderContext other)
        {
            this.Inside = other.Inside;
            this.ClientRectangle = other.ClientRectangle;
            this.GroupBox = other.GroupBox;
            this.ColumnHeaders = other.ColumnHeaders;
            this.RowColumnHeader = other.RowColumnHeader;
            this.RowHeaders = other.RowHeaders;
            this.FilterRow = other.FilterRow;
            this.Data = other.Data;
            this.SummaryRow = other.SummaryRow;
            this.ColumnHeadersVisible = other.ColumnHeadersVisible;
            this.RowHeadersVisible = other.RowHeadersVisible;
            this.Dirty = other.Dirty;
            this.ScrollbarOffsetX = other.ScrollbarOffsetX;
            this.ScrollbarOffsetY = other.ScrollbarOffsetY;
        }

        /// <summary>Width of the data area less the vertical scroll bar when it is shown.</summary>
        public int GetWidthWithoutScrollbar()
        {
            return this.Data.Width - this.ScrollbarOffsetX;
        }
    }

    /// <summary>Paints every part of a TreeListView except the row cells.</summary>
    public interface ITreeListRenderer
    {
        void Initialize(TreeListView treeListView);

        ScrollBarExRenderer GetScrollBarRenderer();

        void PaintBorder(Graphics g, Rectangle bounds);

        void PaintBusyWaitIndicator(Graphics g);

        void PaintScrollBarGap(Graphics g, Rectangle bounds);

        void PaintColumnResizeIndicator(Graphics g, int x, int top, int bottom);

        void PaintRowResizeIndicator(Graphics g, int y, int left, int right);

        void PaintColumnHeaderBackGround(Graphics g, Rectangle bounds);

        void PaintColumnHeader(Graphics g, TreeListColumn column, Rectangle bounds, bool isDragging);

        void PaintColumnSortIndicator(Graphics g, TreeListColumn column, Rectangle bounds);

        void PaintColumnFilterIndicator(Graphics g, TreeListColumn column, Rectangle bounds);

        void PaintColumnMoveInidcator(Graphics g, bool before, TreeListColumn column);

        void PaintMovingColumn(Graphics g, TreeListColumn column, Rectangle bounds);

        void PaintGroupBox(Graphics g, Rectangle bounds, Font font, string text, bool grouped);

        void PaintGroup(Graphics g, TreeListGroup group, Rectangle bounds);

        void PaintGroupExpansionIndicator(Graphics g, TreeListGroup group, Rectangle bounds, bool expanded);

        void PaintRowHeadersBackground(Graphics g, TreeListRow row, Rectangle bounds);

        void PaintRowHeader(Graphics g, TreeListRow row, Rectangle bounds);

        void PaintRowColumnHeaderBackGround(Graphics g, Rectangle bounds);

        void PaintRowColumnHeader(Graphics g, Rectangle bounds);

        void PaintRowDetailsExpansionIndicator(Graphics g, TreeListRow row, bool hovered);

        void PaintFilterRowLine(Graphics g, Rectangle bounds);

        void PaintSummaryRow(Graphics g, Rectangle bounds);

        void PaintSummaryRowColumn(Graphics g, TreeListColumn column, List<SummarizerBase> summarizers, Rectangle bounds);
    }

    /// <summary>Design-time converter of the Renderer property (shows its properties expandable).</summary>
    public class RendererTypeConverter : System.ComponentModel.ExpandableObjectConverter
    {
    }
}
