/*
 * Paints rows as a tree, a flat list or column-based groups, together with column and row headers,
 * an optional group box, filter row and summary row. It also drives scrolling, selection, column
 * moving and resizing, in-place editing, column filter popups, data binding and XML layout
 * persistence. Each paint starts with ComputeLayout, which cuts the client area into the regions
 * kept in renderContext. Column bounds are then computed, PaintRows walks rows and groups to
 * rebuild visibleRows, visibleGroups and rowsHeight, and AdjustScrollBars sizes both bars from
 * that total. Mouse handlers call HitTest, which compares the pointer with those regions and with
 * bounds stored on rows, groups and columns during the last paint, so hit testing, paging and
 * auto-sizing reflect only what was last drawn. Editing goes through BeginEdit and then ApplyEdit
 * or HideEditor with one editor control at a time, and GroupByColumns rebuilds grouping from
 * scratch while copying expansion state from the old groups.
 */
namespace SYSALIN.Controls.Grid
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml;
    using SYSALIN.Controls.Common;
    using SYSALIN.Controls.Grid.Cells;
    using SYSALIN.Controls.Grid.Columns;
    using SYSALIN.Controls.Grid.Data;
    using SYSALIN.Controls.Grid.Design;
    using SYSALIN.Controls.Grid.Editor;
    using SYSALIN.Controls.Grid.Events;
    using SYSALIN.Controls.Grid.Filter;
    using SYSALIN.Controls.Grid.Input;
    using SYSALIN.Controls.Grid.Render;
    using SYSALIN.Controls.Grid.ScrollBar;
    using SYSALIN.Controls.Grid.Summary;
    using SYSALIN.Controls.Grid.Properties;

    [DefaultProperty("Columns")]
    [ToolboxBitmap(typeof(TreeListView), "SYSALIN.Controls.Grid.TreeListView.bmp")]
    [Designer(typeof(TreeListViewControlDesigner))]
    public class TreeListView : Control, IRenderSupport
    {
        /// <summary>
        /// Passed as WheelSize to both scrollbars in the constructor, so each bar moves by this
        /// amount per wheel step when it handles the wheel itself.
        /// </summary>
        private const int WHEEL_SCROLL = 36;
        /// <summary>
        /// Default text for groupBoxText, shown through the renderer while the group box is visible
        /// and no column is grouped.
        /// </summary>
        private const string GROUPBOX_TEXT = "Drag a column header here to group by that column";
        private const int GROUPBOX_HEIGHT = 35;
        private const int DEFAULT_ROW_HEIGHT = 22;
        /// <summary>
        /// Height of the strip at the bottom of the filter-row band that PaintFilterRowLine draws;
        /// HitTest leaves this strip out, so only the 22-pixel row above it counts as the filter
        /// row.
        /// </summary>
        private const int DEFAULT_FILTERROW_LINEHEIGHT = 5;
        /// <summary>
        /// Total height reserved for the filter row in ComputeLayout: the row is painted
        /// DEFAULT_ROW_HEIGHT (22) tall and the remaining 5 pixels hold the line strip, giving 22 +
        /// 5 = 27.
        /// </summary>
        private const int DEFAULT_FILTERROW_HEIGHT = 27;
        /// <summary>
        /// Thickness of both scrollbars and also the unit of group indentation in
        /// PaintRowsAndGroups, where a group at level n is indented SCROLLBAR_SIZE * (n + 1)
        /// pixels, and the size of the corner square painted between the two bars.
        /// </summary>
        public const int SCROLLBAR_SIZE = 18;
        /// <summary>
        /// Default for wheelDelta; the WheelDelta setter only accepts positive values, so this
        /// default stays until a positive replacement is given.
        /// </summary>
        private const int WHEEL_DELTA = 120;
        private const int DETAILS_EXPANSIONHEIGHT = 8;

        private HScrollBarEx horizScrollBar;
        private VScrollBarEx vertScrollBar;
        private SolidBrush alternatingRowColorBrush;
        private ScrollBars scrollBars;
        private RenderContext renderContext;
        /// <summary>
        /// Pixels scrolled vertically, copied from the vertical bar on every Scroll or ValueChanged
        /// event; PaintRowsRecursive and PaintRowsAndGroups subtract it from each row and group Y.
        /// </summary>
        private int verticalOffset;
        /// <summary>
        /// Pixels scrolled horizontally; CalculateColumnBounds shifts all columns by it when there
        /// are no fixed columns and otherwise uses it to decide which scrollable columns are
        /// hidden.
        /// </summary>
        private int horizontalOffset;
        private ITreeListRenderer renderer;
        /// <summary>
        /// Column whose header was pressed while reordering is allowed; cleared on mouse up. While
        /// it is set, OnMouseMove only tracks the drop target and skips hover handling.
        /// </summary>
        private TreeListColumn currentDragColumn;
        /// <summary>
        /// Column under the pointer during a header drag; on mouse up MoveColumn places the dragged
        /// column next to it, on the side given by columnMoveBefore.
        /// </summary>
        private TreeListColumn columnMovingTo;
        /// <summary>
        /// True when the pointer is left of the target column's centre; MoveColumn reads it to
        /// decide whether the drop lands before or after the target, with the meaning mirrored for
        /// right-to-left.
        /// </summary>
        private bool columnMoveBefore;
        /// <summary>
        /// Set by the first mouse move after a header press and cleared only at the end of
        /// OnMouseUp, so SortByColumn, which runs earlier in OnMouseUp, sees it and skips sorting
        /// after a drag.
        /// </summary>
        private bool columnMoving;
        private MouseInputHandler mouseInput;
        private KeyboardInputHandler keyboardInput;
        private ElementResizeHandler resizeHandler;
        /// <summary>
        /// Container placed over the edited cell; BeginEdit sizes and shows it and HideEditor
        /// empties and hides it.
        /// </summary>
        private EditorHost editorHost;
        /// <summary>
        /// The live editor control, or null when no edit is running; BeginEdit creates a new
        /// instance each time and HideEditor disposes it.
        /// </summary>
        private Control editor;
        private FilterHost filterHost;
        /// <summary>
        /// True from the end of BeginEdit until ApplyEdit or HideEditor; scroll, wheel, resize and
        /// mouse-down handlers check it to commit or drop the edit before the layout moves.
        /// </summary>
        private bool inEditMode;
        private bool inFilterMode;
        /// <summary>
        /// Cached copy of RightToLeft == Yes, refreshed in TreeListView_RightToLeftChanged and read
        /// by the painting and column-moving code; ComputeLayout reads the RightToLeft property
        /// directly instead.
        /// </summary>
        private bool rightToLeft;
        private bool showSummaryRow;
        private TreeListFilterRow filterRow;
        private bool showFilterRow;
        private ContextMenuStrip customizeGridMenu;
        private ContextMenuStrip rowContextMenu;
        private bool autoSortWhenRowsAdded;

        private SolidBrush textBrush = new SolidBrush(Color.Black);
        private bool autoGenerateBoundColumns = true;
        private ColumnSummarizerCollection summarizers = new ColumnSummarizerCollection();
        private int summaryRowHeight = 45;
        private int childRowIndent = 18;
        private bool showBorder = true;
        private bool showSelection = true;
        private bool showHeaderSelection = true;
        private bool showSelectionBorder = true;
        private int wheelDelta = WHEEL_DELTA;
        private bool showFocusRectangle = true;
        /// <summary>
        /// Alpha value between 0 and 255 that PaintBackground combines with backColor, so 255
        /// paints an opaque content area and 128 a half-transparent one.
        /// </summary>
        private int alphaBackColor = 255;
        /// <summary>
        /// Colour of the content area, separate from Control.BackColor, which the BackColor
        /// override always forces to Transparent.
        /// </summary>
        private Color backColor = Color.White;
        /// <summary>
        /// Keeps widthSetting true for about 20 milliseconds after an automatic column fit, so the
        /// mouse-up that follows a double-click on a header edge does not also sort that column.
        /// </summary>
        private Timer dblClickTimer = new Timer();
        private int groupBoxHeight = GROUPBOX_HEIGHT;
        private string groupBoxText = GROUPBOX_TEXT;
        private Color alternatingRowColor = Color.Empty;
        private Color hoverBackColor = SystemColors.HotTrack;
        private bool multiSelect = true;
        private bool rangeSelect = true;
        private bool allowReorderColumns = true;
        private bool allowResizeColumns = true;
        private bool allowSort = true;
        private bool showColumnHeaders = true;
        private bool showRowHeaders = true;
        /// <summary>
        /// Point.Empty means no left press is being tracked; set on left mouse down and cleared on
        /// mouse up. It drives the start of row resizing and the offset of the column being
        /// dragged.
        /// </summary>
        private Point mousePressPoint = Point.Empty;
        /// <summary>
        /// Last pointer position seen by OnMouseMove; the resize indicators and the floating header
        /// of a dragged column are drawn from it.
        /// </summary>
        private Point mousePosition = Point.Empty;
        private Image busyWaitImage = Resources.BusyWait;
        private string busyWaitText = "Loading data...";
        private int groupHeight = 23;
        /// <summary>
        /// SelectionIndex of the first displayed row in the current paint pass, -1 until one is
        /// found; PaintRowsRecursive uses it to cut the previous/next links at the start of the
        /// list.
        /// </summary>
        private int firstRowIndex = -1;
        private Rectangle normalClientRectangle = Rectangle.Empty;
        /// <summary>
        /// Selected elements captured on mouse down when AllowDrag is on; while the list is not
        /// empty and the left button is held, every mouse move raises ItemDrag with a copy of it.
        /// </summary>
        private List<TreeListElement> rowsDragging = new List<TreeListElement>();

        /// <summary>
        /// Sets up styles, default sizes and colours, the collections, both scrollbars, the editor
        /// and filter hosts, the input handlers and the customize menu. Most visual properties are
        /// assigned to fields here, so nothing is repainted until the control first paints.
        /// </summary>
        public TreeListView()
        {
            // Double buffering together with AllPaintingInWmPaint keeps the many overlapping fills
            // of a paint pass from flickering.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // UserMouse makes the control process mouse input itself, which the mouse overrides
            // below rely on.
            this.SetStyle(ControlStyles.UserMouse, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // Needed because the BackColor override always stores Transparent, which WinForms only
            // accepts when this style is set.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.inEditMode = false;
            this.inFilterMode = false;

            // Row headers start 22 pixels wide, reusing the row-height constant, while column
            // headers are 23 pixels tall and rows 22.
            this.rowHeadersWidth = DEFAULT_ROW_HEIGHT;
            this.columnHeadersHeight = 23;
            this.rowHeight = DEFAULT_ROW_HEIGHT;

            this.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 8.25F);
            // The header font is the same Font instance as the grid font, so FontColumnHeader's
            // reference check treats them as one until a different object is assigned.
            this.FontColumnHeader = this.Font;
            // The BackColor override discards this value and stores Transparent; the visible
            // content colour comes from the backColor field instead.
            this.BackColor = Color.White;
            this.alternatingRowColorBrush = null;

            this.selectedElements = new TreeListElementCollection(this);
            this.columns = new TreeListColumnCollection(this);
            this.horizScrollBar = new HScrollBarEx();
            this.vertScrollBar = new VScrollBarEx();
            this.scrollBars = ScrollBars.Both;

            this.gridLines = GridLines.None;
            this.GridLineColorHorizontal = SystemColors.InactiveBorder;
            this.gridLineColorVertical = SystemColors.InactiveBorder;

            this.treeMode = true;
            this.columnAdjustMode = ColumnAdjustMode.Absolute;
            this.SelectionType = SelectionType.Row;

            this.SelectionBackColor = SystemColors.Highlight;
            this.SelectionForeColor = SystemColors.HighlightText;

            this.renderContext = new RenderContext();
            this.renderContext.ClientRectangle = this.ClientRectangle;

            this.horizScrollBar.RightToLeft = RightToLeft.Inherit;
            // Only a provisional position; AdjustScrollBars sets the real bounds on every paint
            // once the layout is known.
            this.horizScrollBar.Top = this.ClientRectangle.Height - this.horizScrollBar.Height - 1;
            this.horizScrollBar.WheelSize = WHEEL_SCROLL;
            this.horizScrollBar.Left = 0;
            this.horizScrollBar.Visible = false;
            // Both Scroll and ValueChanged update horizontalOffset, so moving the bar by mouse and
            // setting its Value in code both shift the columns.
            this.horizScrollBar.Scroll += new ScrollEventHandler(this.horizScrollBar_Scroll);
            this.horizScrollBar.ValueChanged += new EventHandler(this.horizScrollBar_ValueChanged);
            this.Controls.Add(this.horizScrollBar);
            this.Controls.Add(this.horizScrollBar);

            this.vertScrollBar.Top = 0;
            this.vertScrollBar.WheelSize = WHEEL_SCROLL;
            this.vertScrollBar.Visible = false;
            this.vertScrollBar.Scroll += new ScrollEventHandler(this.vertScrollBar_Scroll);
            this.vertScrollBar.ValueChanged += new EventHandler(this.vertScrollBar_ValueChanged);
            // Showing or hiding the vertical bar changes the width left for rows, so the whole
            // control is repainted.
            this.VerticalScrollBar.VisibleChanged += new EventHandler(this.VerticalScrollBar_VisibleChanged);
            this.Controls.Add(vertScrollBar);

            // The input and resize handlers keep a reference to this control and call back into
            // its selection, scrolling and layout members.
            this.mouseInput = new MouseInputHandler(this);
            this.keyboardInput = new KeyboardInputHandler(this);
            this.resizeHandler = new ElementResizeHandler(this);
            this.RightToLeftChanged += this.TreeListView_RightToLeftChanged;

            // Both hosts are child controls that stay hidden until BeginEdit or ShowColumnFilter
            // positions and shows them over a cell or a header.
            this.editorHost = new EditorHost();
            this.editorHost.Visible = false;
            this.Controls.Add(this.editorHost);

            this.filterHost = new FilterHost();
            this.filterHost.Visible = false;
            this.Controls.Add(this.filterHost);

            this.errorProviderCells = new ErrorProvider();

            this.groups = new TreeListGroupCollection(this);
            this.globalFilter = new FilterBase(this);
            this.filterRow = new TreeListFilterRow(this);

            // initialize the customize menu
            this.ChooseGridColumnsMenuItemText = "Choose Grid Columns";
            this.ShowGroupBoxMenuItemText = "Show Group Box";
            this.HideGroupBoxMenuItemText = "Hide Group Box";
            this.AutoResizeColumnsMenuItemText = "Auto Resize All Columns";

            // The menu gets two items whose order matters: index 0 toggles the group box and index
            // 1 opens the column chooser, and customizeGridMenu_Opened relabels them by those
            // positions.
            this.customizeGridMenu = new ContextMenuStrip();
            this.customizeGridMenu.Opened += new EventHandler(customizeGridMenu_Opened);
            // The item text must already be set because Items.Add takes the current string; the
            // Click handler later swaps it between the show and hide texts.
            this.customizeGridMenu.Items.Add(ShowGroupBoxMenuItemText).Click += new EventHandler(cmiShowGridGroupBox_Click);
            this.customizeGridMenu.Items.Add(ChooseGridColumnsMenuItemText).Click += new EventHandler(cmiChooseContainerColumns_Click);

            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Without EnableNotifyMessage WinForms does not call OnNotifyMessage, which the
            // override at the end of this class depends on.
            SetStyle(ControlStyles.EnableNotifyMessage, true);

            HotTracking = false;
            this.customizeMenuEnabled = true;
        }

        [Description("Event is raised when a column-filter is initialized")]
        public event SYSALIN.Controls.Grid.Events.ColumnFilterInitializedEventHandler ColumnFilterInitialized;

        /// <summary>
        /// OnRowsDisplayed raises this only once per control instance, guarded by the displayed
        /// flag, even though every paint calls it.
        /// </summary>
        [Description("Event is raised when the rows are displayed. This event is called one time when the rows are painted initially.")]
        [Category("Events")]
        public event EventHandler RowsDisplayed;

        [Description("Event is raised when the bound columns are generated")]
        [Category("Events")]
        public event EventHandler BoundColumnsGenerated;

        [Description("Event is raised when a group is expanded")]
        [Category("Events")]
        public event EventHandler<GroupEventArgs> GroupExpanded;

        [Description("Event is raised when a group is collpased")]
        [Category("Events")]
        public event EventHandler<GroupEventArgs> GroupCollapsed;

        /// <summary>
        /// OnRowDataBound passes the bound data item, not the grid, as the sender.
        /// </summary>
        [Description("Event is raised when a Row is bound")]
        [Category("Events")]
        public event RowDataBoundEventHandler RowDataBound;

        [Category("Events")]
        [Description("Event is raised when databinding is completed")]
        public event DataBindingCompleteEventHandler DataBindingComplete;

        [Description("Event is raised before a row is displayed")]
        [Category("Events")]
        public event BeforeRowDisplayEventHandler BeforeRowDisplay;

        /// <summary>
        /// Details are only laid out and painted while this event has a subscriber; without one
        /// OnRowDetailsPaint returns before updating DetailsExpansionBounds or drawing the
        /// expansion indicator.
        /// </summary>
        [Category("Events")]
        [Description("Event is raised when row-details are painted")]
        public event RowDetailsPaintEventHandler RowDetailsPaint;

        [Category("Events")]
        [Description("Event is raised after a row is displayed")]
        public event AfterRowDisplayEventHandler AfterRowDisplay;

        /// <summary>
        /// Setting Cancel in a handler keeps ExpandRow from expanding the row and from raising
        /// AfterRowExpand.
        /// </summary>
        [Category("Events")]
        [Description("Event is raised before a row is expanded")]
        public event BeforeRowExpandEventHandler BeforeRowExpand;

        [Description("Event is raised after a row is expanded")]
        [Category("Events")]
        public event AfterRowExpandEventHandler AfterRowExpand;

        [Description("Event is raised before a row is collapsed")]
        [Category("Events")]
        public event BeforeRowCollapseEventHandler BeforeRowCollapse;

        [Category("Events")]
        [Description("Event is raised after a row is collapsed")]
        public event AfterRowExpandEventHandler AfterRowCollapse;

        [Category("Events")]
        [Description("Event is raised before a row is added")]
        public event BeforeRowAddEventHandler BeforeRowAdd;

        [Category("Events")]
        [Description("Event is raised before a grouping process is started")]
        public event EventHandler BeforeGrouping;

        [Category("Events")]
        [Description("Event is raised after the grouping process is complete")]
        public event EventHandler AfterGrouping;

        [Category("Events")]
        [Description("Event is raised before a row is removed")]
        public event BeforeRowRemoveEventHandler BeforeRowRemove;

        /// <summary>
        /// A handler can set Error to keep the editor open with an error icon, or Cancel to stop
        /// the editor from applying its value; see ApplyEdit.
        /// </summary>
        [Description("Event is raised before a cell-value is changed")]
        [Category("Events")]
        public event BeforeCellValueChangeEventHandler BeforeCellValueChange;

        [Category("Events")]
        [Description("Event is raised after a cell-value has changed")]
        public event AfterCellValueChangeEventHandler AfterCellValueChange;

        [Category("Events")]
        [Description("Event is raised when the editor is initialized")]
        public event EditorInitializedEventHandler EditorInitialized;

        [Category("Events")]
        [Description("KeyDown is raised from editor")]
        public event KeyEventHandler EditorKeyDown;

        [Category("Events")]
        [Description("KeyUp is raised from editor")]
        public event KeyEventHandler EditorKeyUp;

        [Category("Events")]
        [Description("Event is raised before the selection changes")]
        public event BeforeSelectionChangeEventHandler BeforeSelectionChange;

        [Description("Event is raised before the selection has changed")]
        [Category("Events")]
        public event AfterSelectionChangeEventHandler AfterSelectionChange;

        /// <summary>
        /// For rows the arguments carry no related element; for other hit types RelatedElement is
        /// the element found at the last mouse press.
        /// </summary>
        [Category("Events")]
        [Description("Event is raised when an element is doubleclicked")]
        public event DoubleClickEventHandler DoubleClickElement;

        /// <summary>
        /// Right clicks pass the clicked row, while left clicks on a row raise this with no element
        /// in the arguments.
        /// </summary>
        [Description("Fired when element is clicked")]
        [Category("Events")]
        public event SYSALIN.Controls.Grid.Events.ClickEventHandler ClickElement;

        /// <summary>
        /// Raised on every mouse move with whatever HitTest found, so the element may be null when
        /// the pointer is over empty space.
        /// </summary>
        [Description("Fired when element is hoverred with the mouse")]
        [Category("Events")]
        public event ElementEventHandler HoverElement;

        /// <summary>
        /// Raised repeatedly, once per mouse move while rows are being dragged with the left
        /// button, each time with a fresh copy of the captured elements.
        /// </summary>
        [Category("Events")]
        [Description("Event is raised when an item is dragged")]
        public event ItemDragEventHandler ItemDrag;

        /// <summary>
        /// Changing this recomputes the layout immediately, because the filter row takes
        /// DEFAULT_FILTERROW_HEIGHT of vertical space from the data area.
        /// </summary>
        [Description("Gets or sets whether to show the filter-row")]
        [Category("Behavior")]
        public bool ShowFilterRow
        {
            get
            {
                return this.showFilterRow;
            }
            set
            {
                if (this.showFilterRow == value)
                {
                    return;
                }

                this.showFilterRow = value;
                this.ComputeLayout();
                this.Invalidate();
            }
        }

        [Description("Gets the filter-row")]
        [Category("Behavior")]
        public TreeListFilterRow FilterRow
        {
            get
            {
                return this.filterRow;
            }
        }

        /// <summary>
        /// Zero and negative values are ignored and keep the previous delta.
        /// </summary>
        [Description("Gets or sets the value for the delta of the Wheel. Don't change this if you have default-mouse driver(120 is default)")]
        [Category("Behavior")]
        public int WheelDelta
        {
            get
            {
                return this.wheelDelta;
            }
            set
            {
                if (value <= 0)
                {
                    return;
                }

                this.wheelDelta = value;
            }
        }

        /// <summary>
        /// Values outside 0..255 and unchanged values are ignored; an accepted value repaints the
        /// content with the new transparency.
        /// </summary>
        [Description("Gets or sets the Alpha-value of the backcolor")]
        [Category("Appearance")]
        public int AlphaBackColor
        {
            get
            {
                return this.alphaBackColor;
            }
            set
            {
                if (this.alphaBackColor == value || value < 0 || value > 255)
                {
                    return;
                }

                this.alphaBackColor = value;
                this.Invalidate();
            }
        }

        [Description("Gets or sets whether to show the border")]
        [Category("Appearance")]
        public bool ShowBorder
        {
            get
            {
                return this.showBorder;
            }
            set
            {
                if (this.showBorder == value)
                {
                    return;
                }

                this.showBorder = value;
                this.Invalidate();
            }
        }

        [Description("Gets or sets whether to show the selection")]
        [Category("Appearance")]
        public bool ShowSelection
        {
            get
            {
                return this.showSelection;
            }
            set
            {
                if (this.showSelection == value)
                {
                    return;
                }

                this.showSelection = value;
                this.Invalidate();
            }
        }

        bool hotTracking;
        [DefaultValue(false)]
        [Description("Gets or sets whether to use hottracking for rows when row-selection is used")]
        [Category("Appearance")]
        public bool HotTracking
        {
            get
            {
                return this.hotTracking;
            }
            set
            {
                if (this.hotTracking == value)
                {
                    return;
                }

                this.hotTracking = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// No equality check, so every assignment repaints even when the colour is unchanged.
        /// </summary>
        [Description("Gets or sets the backcolor for the grid's content")]
        [Category("Appearance")]
        public Color BackColorContent
        {
            get
            {
                return this.backColor;
            }
            set
            {
                this.backColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Hidden from the designer because the setter ignores its value and always stores
        /// Transparent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = Color.Transparent;
            }
        }

        [DefaultValue(true)]
        [Description("Gets or sets whether to show the focus-rectangle for active rows or cells")]
        [Category("Appearance")]
        public bool ShowFocusRectangle
        {
            get
            {
                return this.showFocusRectangle;
            }
            set
            {
                if (this.showFocusRectangle == value)
                {
                    return;
                }

                this.showFocusRectangle = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Unchanged values are ignored; a new indent repaints the grid.
        /// </summary>
        [Description("Gets or sets the indent fo childrows in TreeList-modes")]
        [Category("Appearance")]
        public int ChildRowIndent
        {
            get
            {
                return this.childRowIndent;
            }
            set
            {
                if (this.childRowIndent == value)
                {
                    return;
                }

                this.childRowIndent = value;
                this.Invalidate();
            }
        }

        [Description("Gets or sets whether to show the broder for Row or cell selections")]
        [Category("Appearance")]
        public bool ShowSelectionBorder
        {
            get
            {
                return this.showSelectionBorder;
            }
            set
            {
                if (this.showSelectionBorder == value)
                {
                    return;
                }

                this.showSelectionBorder = value;
                this.Invalidate();
            }
        }

        [Description("Gets or sets whether to show the selection on the column- and Row-headers")]
        [Category("Appearance")]
        public bool ShowHeaderSelection
        {
            get
            {
                return this.showHeaderSelection;
            }
            set
            {
                if (this.showHeaderSelection == value)
                {
                    return;
                }

                this.showHeaderSelection = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// When true, ComputeLayout takes summaryRowHeight from the bottom of the data area and
        /// PaintSummaryRow draws the band; every assignment repaints.
        /// </summary>
        [Description("Gets or sets whether to show the summary-row")]
        [Category("Appearance")]
        public bool ShowSummaryRow
        {
            get
            {
                return this.showSummaryRow;
            }
            set
            {
                this.showSummaryRow = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Default is 45 pixels; only takes space while ShowSummaryRow is true.
        /// </summary>
        [Description("Gets or sets the Height of the summarize-row")]
        [Category("Appearance")]
        public int SummaryRowHeight
        {
            get
            {
                return this.summaryRowHeight;
            }
            set
            {
                this.summaryRowHeight = value;
                this.Invalidate();
            }
        }

        // Global Filtering
        private FilterBase globalFilter;
        /// <summary>
        /// ApplyGlobalFilter applies this object to the top-level Rows collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public FilterBase GlobalFilter
        {
            get
            {
                return this.globalFilter;
            }
            set
            {
                this.globalFilter = value;
            }
        }

        private ErrorProvider errorProviderCells;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ErrorProvider ErrorProviderCells
        {
            get
            {
                return this.errorProviderCells;
            }
        }

        /// <summary>
        /// Holds either a row or a cell depending on how selection was last applied; ActiveRow
        /// returns null for a cell, and BeginEdit(false) does nothing unless it is a cell.
        /// </summary>
        private TreeListElement activeElement;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TreeListElement ActiveElement
        {
            get
            {
                return this.activeElement;
            }
            set
            {
                this.activeElement = value;
            }
        }

        private TreeListGroupCollection groups;
        /// <summary>
        /// GroupByColumns replaces this collection with a new instance on every regrouping, so a
        /// reference taken earlier keeps pointing at the old groups.
        /// </summary>
        public TreeListGroupCollection Groups
        {
            get
            {
                return this.groups;
            }
            set
            {
                this.groups = value;
            }
        }

        private bool allowDrag;
        [Description("Gets or sets if drag&drop is allowed")]
        [Category("Bahavior")]
        public bool AllowDrag
        {
            get
            {
                return this.allowDrag;
            }
            set
            {
                this.allowDrag = value;
            }
        }

        /// <summary>
        /// True while an automatic column fit is settling; SortByColumn skips sorting and OnMouseUp
        /// skips finishing a resize until DblClickTimer_Tick clears it.
        /// </summary>
        private bool widthSetting;

        /// <summary>
        /// Columns used for grouping in level order, or null when nothing is grouped;
        /// RemoveGroupingColumn sets it back to null rather than leaving an empty list.
        /// </summary>
        private IList<TreeListColumn> groupingColumns;
        [Description("Gets the columns for which the grid is grouped by")]
        [Category("Behavior")]
        public IList<TreeListColumn> GroupingColumns
        {
            get
            {
                return this.groupingColumns;
            }
        }

        [Description("Is the data grouped by columns")]
        [Category("Behavior")]
        public bool IsGrouped
        {
            get
            {
                // True when groups exist even without grouping columns, so groups added to Groups
                // directly also count as grouped data.
                return (this.groups.Count > 0) || (this.groupingColumns != null && this.groupingColumns.Count > 0);
            }
        }

        /// <summary>
        /// Uses Refresh rather than Invalidate, so the layout and group box are repainted
        /// synchronously.
        /// </summary>
        private bool showGroupByBox;
        [Description("Gets or sets whether to show the box for grouping columns")]
        [Category("Appearance")]
        public bool ShowGroupBox
        {
            get
            {
                return this.showGroupByBox;
            }
            set
            {
                if (this.showGroupByBox == value)
                {
                    return;
                }

                this.showGroupByBox = value;
                this.Refresh();
            }
        }

        [Description("Gets or sets the Height of the groupbox")]
        [Category("Appearance")]
        public int GroupBoxHeight
        {
            get
            {
                return this.groupBoxHeight;
            }
            set
            {
                if (this.groupBoxHeight == value)
                {
                    return;
                }

                this.groupBoxHeight = value;
                this.Refresh();
            }
        }

        [Description("Gets or sets the Text of the groupbox")]
        [Category("Appearance")]
        public string GroupBoxText
        {
            get
            {
                return this.groupBoxText;
            }
            set
            {
                if (this.groupBoxText == value)
                {
                    return;
                }

                this.groupBoxText = value;
                this.Refresh();
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets the Font for the grid")]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        [Category(@"SYSALIN.Controls.Grid")]
        public Font FontColumnHeader
        {
            get
            {
                return this.fontColumnHeader;
            }
            set
            {
                // Compares references, so assigning a different Font object with the same settings
                // still repaints.
                if (ReferenceEquals(this.fontColumnHeader, value))
                {
                    return;
                }

                this.fontColumnHeader = value;
                this.Invalidate();
            }
        }

        Font fontColumnHeader;

        /// <summary>
        /// Color.Empty removes the alternating brush, so row painting receives null; otherwise the
        /// existing brush is reused and only its colour is changed.
        /// </summary>
        [Category("SYSALIN.Controls.Grid")]
        public Color AlternatingRowColor
        {
            get
            {
                return this.alternatingRowColor;
            }
            set
            {
                this.alternatingRowColor = value;
                if (value == Color.Empty)
                {
                    this.alternatingRowColorBrush = null;
                }
                else if (this.alternatingRowColorBrush == null)
                {
                    this.alternatingRowColorBrush = new SolidBrush(value);
                }
                else
                {
                    this.alternatingRowColorBrush.Color = value;
                }

                this.Invalidate();
            }
        }

        [Category("SYSALIN.Controls.Grid")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        private Color selectionBackColor;
        [Category("Appearance")]
        public Color SelectionBackColor
        {
            get
            {
                return this.selectionBackColor;
            }
            set
            {
                if (this.selectionBackColor == value)
                {
                    return;
                }

                this.selectionBackColor = value;
                this.Invalidate();
            }
        }

        [Category("Appearance")]
        public Color HoverBackColor
        {
            get
            {
                return this.hoverBackColor;
            }
            set
            {
                if (this.hoverBackColor == value)
                {
                    return;
                }

                this.hoverBackColor = value;
                this.Invalidate();
            }
        }

        private Color selectionForeColor;
        [Category("SYSALIN.Controls.Grid")]
        public Color SelectionForeColor
        {
            get
            {
                return this.selectionForeColor;
            }
            set
            {
                if (this.selectionForeColor == value)
                {
                    return;
                }

                this.selectionForeColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// With this off, dragging with the left button over rows does not extend the selection,
        /// and a right click on an unselected row replaces the selection.
        /// </summary>
        [Category("SYSALIN.Controls.Grid")]
        public bool MultiSelect
        {
            get
            {
                return this.multiSelect;
            }
            set
            {
                if (this.multiSelect == value)
                {
                    return;
                }

                this.multiSelect = value;
                this.Invalidate();
            }
        }

        [Category("SYSALIN.Controls.Grid")]
        public bool RangeSelect
        {
            get
            {
                return this.rangeSelect;
            }
            set
            {
                if (this.rangeSelect == value)
                {
                    return;
                }

                this.rangeSelect = value;
                this.Invalidate();
            }
        }

        private SelectionType selectionType;
        [Category("SYSALIN.Controls.Grid")]
        public SelectionType SelectionType
        {
            get
            {
                return this.selectionType;
            }
            set
            {
                if (this.selectionType == value)
                {
                    return;
                }

                this.selectionType = value;
                this.Invalidate();
            }
        }

        private ColumnAdjustMode columnAdjustMode;
        [Category(@"SYSALIN.Controls.Grid")]
        public ColumnAdjustMode ColumnAdjustMode
        {
            get
            {
                return this.columnAdjustMode;
            }
            set
            {
                if (this.columnAdjustMode == value)
                {
                    return;
                }

                this.columnAdjustMode = value;
                this.Invalidate();
            }
        }

        public bool AllowReorderColumns
        {
            get
            {
                return this.allowReorderColumns;
            }
            set
            {
                if (this.allowReorderColumns == value)
                {
                    return;
                }

                this.allowReorderColumns = value;
            }
        }

        public bool AllowResizeColumns
        {
            get
            {
                return this.allowResizeColumns;
            }
            set
            {
                if (this.allowResizeColumns == value)
                {
                    return;
                }

                this.allowResizeColumns = value;
            }
        }

        private bool allowResizeRows;
        public bool AllowResizeRows
        {
            get
            {
                return this.allowResizeRows;
            }
            set
            {
                if (this.allowResizeRows == value)
                {
                    return;
                }

                this.allowResizeRows = value;
            }
        }

        public bool AllowSort
        {
            get
            {
                return this.allowSort;
            }
            set
            {
                if (this.allowSort == value)
                {
                    return;
                }

                this.allowSort = value;
            }
        }

        /// <summary>
        /// When no tree column is set, the getter picks the first column in the collection and
        /// keeps it.
        /// </summary>
        private TreeListColumn treeColumn;
        [Category("SYSALIN.Controls.Grid")]
        public TreeListColumn TreeColumn
        {
            get
            {
                if (this.treeColumn == null && this.Columns!=null && this.Columns.Count > 0)
                {
                    this.treeColumn = this.Columns[0];
                }

                return this.treeColumn;
            }
            set
            {
                if (this.treeColumn == value)
                {
                    return;
                }

                this.treeColumn = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Assigning a different column resets the old one's direction to None unless it is
        /// grouped, since grouped columns keep their direction for group order. DoSort runs on
        /// every assignment, including the same column, which is how SortByColumn re-sorts after
        /// toggling direction.
        /// </summary>
        private TreeListColumn sortColumn;
        [Category("SYSALIN.Controls.Grid")]
        [DefaultValue(null)]
        public TreeListColumn SortColumn
        {
            get
            {
                return this.sortColumn;
            }
            set
            {
                if (value != this.sortColumn)
                {
                    if (this.sortColumn != null && this.sortColumn.Grouped == false)
                    {
                        this.sortColumn.SortDirection = SortOrder.None;
                    }

                    this.sortColumn = value;
                }

                this.DoSort();
            }
        }

        private bool showRowCountInGroupHeaders = false;

        [Category("SYSALIN.Controls.Grid")]
        [DefaultValue(false)]
        public bool ShowRowCountInGroupHeaders
        {
            get
            {
                return this.showRowCountInGroupHeaders;
            }
            set
            {
                this.showRowCountInGroupHeaders = value;
            }
        }

        /// <summary>
        /// Rebuilt on every paint and holding only rows whose bounds overlap the data area, in
        /// paint order; null until the first paint.
        /// </summary>
        private List<TreeListRow> visibleRows;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<TreeListRow> VisibleRows
        {
            get
            {
                return this.visibleRows;
            }
        }

        /// <summary>
        /// Recreated only when groups are painted, so it is null until the first grouped paint and
        /// keeps its old content after grouping is removed.
        /// </summary>
        private List<TreeListGroup> visibleGroups;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<TreeListGroup> VisibleGroups
        {
            get
            {
                return this.visibleGroups;
            }
        }

        private TreeListElementCollection selectedElements;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TreeListElementCollection SelectedElements
        {
            get
            {
                return this.selectedElements;
            }
            internal set
            {
                this.selectedElements = value;
            }
        }

        private TreeListColumnCollection columns;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category(@"SYSALIN.Controls.Grid")]
        public TreeListColumnCollection Columns
        {
            get
            {
                return this.columns;
            }
            set
            {
                this.columns = value;
            }
        }

        /// <summary>
        /// Created on first access, so Rows never returns null.
        /// </summary>
        private TreeListRowCollection rows;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TreeListRowCollection Rows
        {
            get
            {
                if (this.rows == null)
                {
                    this.rows = new TreeListRowCollection(this);
                }

                return this.rows;
            }
            set
            {
                this.rows = value;
            }
        }

        /// <summary>
        /// Each enum value maps to a renderer class and two values share one class; the renderer is
        /// replaced only when the current one has a different class. For the scheme-based renderer
        /// the MetroColorScheme is applied on every switch to it.
        /// </summary>
        private EnRenderType renderType;
        public EnRenderType RenderType
        {
            get
            {
                return this.renderType;
            }
            set
            {
                if (this.renderType == value)
                {
                    return;
                }

                this.renderType = value;
                switch (this.renderType)
                {
                    case EnRenderType.Office2007:
                        if (!(this.Renderer is Office2007TreeListRenderer))
                        {
                            this.Renderer = new Office2007TreeListRenderer();
                        }

                        break;
                    case EnRenderType.Office2010:
                    case EnRenderType.Office2010Light:
                        if (!(this.Renderer is Office2010TreeListRenderer))
                        {
                            this.Renderer = new Office2010TreeListRenderer();
                        }

                        break;
                    case EnRenderType.Metro:
                        if (!(this.Renderer is MetroTreeListRenderer))
                        {
                            this.Renderer = new MetroTreeListRenderer();
                        }

                        ((MetroTreeListRenderer)this.Renderer).ApplyColorScheme(this.MetroColorScheme);
                        break;
                }

                this.Invalidate();
            }
        }

        /// <summary>
        /// The setter applies the scheme only when the current renderer is the scheme-based one;
        /// for other renderers it only stores the value and repaints.
        /// </summary>
        private MetroScheme colorScheme;
        [DefaultValue(MetroScheme.Orange)]
        public MetroScheme MetroColorScheme
        {
            get
            {
                return this.colorScheme;
            }
            set
            {
                if (this.colorScheme == value)
                {
                    return;
                }

                this.colorScheme = value;
                this.ApplyColorScheme();
                this.Invalidate();
            }
        }

        /// <summary>
        /// The getter creates the default renderer through the setter, so Initialize runs and both
        /// scrollbars get the renderer's scrollbar renderer. Reassigning the same instance does
        /// nothing.
        /// </summary>
        [Category(@"SYSALIN.Controls.Grid")]
        [Description("Gets or sets the type of renderer")]
        [DefaultValue(typeof(Office2007TreeListRenderer))]
        [TypeConverter(typeof(RendererTypeConverter))]
        public ITreeListRenderer Renderer
        {
            get
            {
                if (this.renderer == null)
                {
                    this.Renderer = new Office2007TreeListRenderer();
                }

                return this.renderer;
            }
            set
            {
                if (this.renderer == value)
                {
                    return;
                }

                this.renderer = value;
                this.renderer.Initialize(this);

                this.vertScrollBar.Renderer = this.Renderer.GetScrollBarRenderer();
                this.horizScrollBar.Renderer = this.Renderer.GetScrollBarRenderer();

                this.Invalidate();
            }
        }

        /// <summary>
        /// Defaults to true, and GroupByColumns throws while it is true, so grouping by columns
        /// needs this turned off first.
        /// </summary>
        private bool treeMode;
        [Category("Behavior")]
        [Description("Is the tree used or a list")]
        public bool TreeMode
        {
            get
            {
                return this.treeMode;
            }
            set
            {
                if (this.treeMode == value)
                {
                    return;
                }

                this.treeMode = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// ComputeLayout clamps the header band to the height that is left, so a tall value in a
        /// small control cannot produce a negative data area.
        /// </summary>
        private int columnHeadersHeight;
        [Category("Appearance")]
        [Description("Gets or sets the Height of the column-headers")]
        public int ColumnHeadersHeight
        {
            get
            {
                return this.columnHeadersHeight;
            }
            set
            {
                if (this.columnHeadersHeight == value)
                {
                    return;
                }

                this.columnHeadersHeight = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Also the width of each painted row header; ComputeLayout clamps it to the available
        /// width.
        /// </summary>
        private int rowHeadersWidth;
        [Category("Appearance")]
        [Description("Gets or sets the width of the row-headers")]
        public int RowHeadersWidth
        {
            get
            {
                return this.rowHeadersWidth;
            }
            set
            {
                if (this.rowHeadersWidth == value)
                {
                    return;
                }

                this.rowHeadersWidth = value;
                this.Invalidate();
            }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Gets or sets whether columns for databinding will be generated automatically")]
        public bool AutoGenerateBoundColumns
        {
            get
            {
                return this.autoGenerateBoundColumns;
            }
            set
            {
                this.autoGenerateBoundColumns = value;
            }
        }

        /// <summary>
        /// A new height is pushed to every row, including children of collapsed rows; with no rows
        /// the value is only stored for later use.
        /// </summary>
        private int rowHeight;
        [Category("Appearance")]
        [Description("Gets or sets the default height for rows")]
        public int RowHeight
        {
            get
            {
                return this.rowHeight;
            }
            set
            {
                if (this.rowHeight == value)
                {
                    return;
                }

                this.rowHeight = value;
                if (this.Rows == null || this.Rows.Count <= 0)
                {
                    return;
                }

                this.SetNewRowHeightForAllRows(this.Rows);
                this.Invalidate();
            }
        }

        /// <summary>
        /// ComputeLayout and painting read the flag from the render context, so the setter copies
        /// the value there as well.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets whether to show te column-headers")]
        public bool ShowColumnHeaders
        {
            get
            {
                return this.showColumnHeaders;
            }
            set
            {
                if (this.showColumnHeaders == value)
                {
                    return;
                }

                this.showColumnHeaders = value;
                this.renderContext.ColumnHeadersVisible = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Mirrored into the render context for the same reason as ShowColumnHeaders;
        /// GroupByColumns throws while row headers are shown and grouping is requested.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets whether to show the row-headers")]
        public bool ShowRowHeaders
        {
            get
            {
                return this.showRowHeaders;
            }
            set
            {
                if (this.showRowHeaders == value)
                {
                    return;
                }

                this.showRowHeaders = value;
                this.renderContext.RowHeadersVisible = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// PaintRowsRecursive draws horizontal row lines only for Both or Horizontal.
        /// </summary>
        private GridLines gridLines;
        [Category("Appearance")]
        [Description("Gets or sets which kind of gridlines are shown")]
        public GridLines GridLines
        {
            get
            {
                return this.gridLines;
            }
            set
            {
                if (this.gridLines == value)
                {
                    return;
                }

                this.gridLines = value;
                this.Invalidate();
            }
        }

        private Color gridLineColorVertical;
        [Category("Appearance")]
        [Description("Gets or sets the color of the vertical gridlines")]
        public Color GridLineColorVertical
        {
            get
            {
                return this.gridLineColorVertical;
            }
            set
            {
                if (this.gridLineColorVertical == value)
                {
                    return;
                }

                this.gridLineColorVertical = value;
                this.Invalidate();
            }
        }

        private Color gridLineColorHorizontal;
        [Category("Appearance")]
        [Description("Gets or sets the color of the horizontal gridlines")]
        public Color GridLineColorHorizontal
        {
            get
            {
                return this.gridLineColorHorizontal;
            }
            set
            {
                if (this.gridLineColorHorizontal == value)
                {
                    return;
                }

                this.gridLineColorHorizontal = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Makes RowsDisplayed a one-shot event.
        /// </summary>
        private bool displayed;

        private TreeListColumn hoveredColumn;
        /// <summary>
        /// Row under the pointer, used for hot tracking; set in OnMouseMove and cleared when the
        /// pointer leaves rows.
        /// </summary>
        private TreeListRow hoveredRow;
        private TreeListCell hoveredCell;
        private TreeListRow hoveredRowDetailsExpansionIndicator;
        private TreeListRow hoveredRowHeader;

        /// <summary>
        /// Hit-test result of the last left mouse press; BeginEdit(true) and OnMouseDoubleClick use
        /// it to know which row and column were pressed.
        /// </summary>
        private HitTestData mouseDownHitTestData;
        /// <summary>
        /// Cell that received OnMouseDown, so the matching OnMouseUp reaches it even when the
        /// button is released elsewhere.
        /// </summary>
        private TreeListCell pressedCell;

        /// <summary>
        /// Total height of rows, details and groups walked in the last paint, including ones
        /// scrolled out of view; AdjustScrollBars and ScrollToLastRow derive the vertical range
        /// from it.
        /// </summary>
        internal int rowsHeight;

        /// <summary>
        /// Running SelectionIndex for the paint pass, incremented for every row visited, including
        /// rows not displayed.
        /// </summary>
        private int index;
        /// <summary>
        /// Layout Y of the next row or group before the scroll offset is applied, reset to 0 at the
        /// start of each paint.
        /// </summary>
        private int lastY;
        /// <summary>
        /// Previously displayed row, used to link PreviousRow and NextRow; it is not reset between
        /// paint passes.
        /// </summary>
        private TreeListRow lastRow;
        /// <summary>
        /// Toggles between 0 and 1 for each displayed row; a row is painted as alternate when the
        /// value is 0 after toggling.
        /// </summary>
        private int altIndex;

        /// <summary>
        /// Uses Refresh, so hot-tracking colours update synchronously as the pointer crosses rows.
        /// </summary>
        internal TreeListRow HoveredRow
        {
            get
            {
                return this.hoveredRow;
            }
            set
            {
                if (this.hoveredRow == value)
                {
                    return;
                }

                this.hoveredRow = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// No repaint on change; cells receive hover and leave notifications from OnMouseMove.
        /// </summary>
        internal TreeListCell HoveredCell
        {
            get
            {
                return this.hoveredCell;
            }
            set
            {
                if (this.hoveredCell == value)
                {
                    return;
                }

                this.hoveredCell = value;
            }
        }

        /// <summary>
        /// Keeps the column's IsHovered flag in step: a null value clears the old column's flag and
        /// a column value sets the new one. OnMouseMove assigns null first and then the new column
        /// so both flags end correct.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TreeListColumn HoveredColumn
        {
            get
            {
                return this.hoveredColumn;
            }
            set
            {
                if (this.hoveredColumn == value)
                {
                    return;
                }

                if (value == null)
                {
                    if (this.hoveredColumn != null)
                    {
                        this.hoveredColumn.IsHovered = false;
                    }

                    this.hoveredColumn = null;
                    return;
                }

                this.hoveredColumn = value;
                this.hoveredColumn.IsHovered = true;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal TreeListRow HoveredRowDetailsExpansionIndicator
        {
            get
            {
                return this.hoveredRowDetailsExpansionIndicator;
            }
            set
            {
                if (this.hoveredRowDetailsExpansionIndicator == value)
                {
                    return;
                }

                this.hoveredRowDetailsExpansionIndicator = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Same flag handling as HoveredColumn, using the row's IsHeaderHovered.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeListRow HoveredRowHeader
        {
            get
            {
                return this.hoveredRowHeader;
            }
            set
            {
                if (this.hoveredRowHeader == value)
                {
                    return;
                }

                if (value == null)
                {
                    if (this.hoveredRowHeader != null)
                    {
                        this.hoveredRowHeader.IsHeaderHovered = false;
                    }

                    this.hoveredRowHeader = null;
                    return;
                }

                this.hoveredRowHeader = value;
                this.hoveredRowHeader.IsHeaderHovered = true;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeListRow ActiveRow
        {
            get
            {
                if (!(this.ActiveElement is TreeListRow))
                {
                    return null;
                }

                return this.ActiveElement as TreeListRow;
            }
        }

        /// <summary>
        /// Assigning null makes the getter fall back to the built-in resource. Changing the image
        /// while the indicator runs stops and restarts the animation so ImageAnimator follows the
        /// new image.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the Image for the budywait-indicator")]
        public Image BusyWaitImage
        {
            get
            {
                if (this.busyWaitImage == null)
                {
                    this.busyWaitImage = Resources.BusyWait;
                }

                return this.busyWaitImage;
            }
            set
            {
                if (this.busyWaitImage == value)
                {
                    return;
                }

                this.busyWaitImage = value;
                if (this.paintingBusyWait)
                {
                    this.StopBusyWait();
                    this.StartBusyWait();
                }
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets the Text for the busywait indicator")]
        public string BusyWaitText
        {
            get
            {
                return this.busyWaitText;
            }
            set
            {
                if (this.busyWaitText == value)
                {
                    return;
                }

                this.busyWaitText = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Height of each group band in PaintRowsAndGroups and ScrollIntoView; the setter does not
        /// repaint.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the height for groups in the grid")]
        public int GroupHeight
        {
            get
            {
                return this.groupHeight;
            }
            set
            {
                this.groupHeight = value;
            }
        }

        /// <summary>
        /// Read each time the customize menu opens, so changes show up at the next opening.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the text that appears on the Customize Grid context menu item for choosing grid columns")]
        [DefaultValue("Choose Grid Columns")]
        public string ChooseGridColumnsMenuItemText { get; set; }

        [Category("Appearance")]
        [Description("Gets or sets the text that appears on the Customize Grid context menu item for showing the group box when it's hidden")]
        [DefaultValue("Show Group Box")]
        public string ShowGroupBoxMenuItemText { get; set; }

        [Category("Appearance")]
        [Description("Gets or sets the text that appears on the Customize Grid context menu item for hiding the group box when it's visible")]
        [DefaultValue("Hide Group Box")]
        public string HideGroupBoxMenuItemText { get; set; }

        [Category("Appearance")]
        [Description("Gets or sets the text that appears on the Customize Grid context menu item for auto resizing all columns")]
        [DefaultValue("Auto Resize All Columns")]
        public string AutoResizeColumnsMenuItemText { get; set; }

        [Category("Behaviour")]
        [Description("Gets or sets the context menu to popup for selected rows")]
        public ContextMenuStrip RowContextMenu
        {
            get
            {
                return this.rowContextMenu;
            }
            set
            {
                this.rowContextMenu = value;
            }
        }

        [Category("Behaviour")]
        [Description("Controls if the Customize Grid menu pops up when right clicking on column headers or not")]
        [DefaultValue(true)]
        public bool CustomizeMenuEnabled
        {
            get
            {
                return this.customizeMenuEnabled;
            }
            set
            {
                this.customizeMenuEnabled = value;
            }
        }

        [Category("Behaviour")]
        [Description("Controls if the grid automatically re-sorts all rows when new rows are added to the grid")]
        [DefaultValue(true)]
        public bool AutoSortWhenRowsAdded
        {
            get
            {
                return this.autoSortWhenRowsAdded;
            }
            set
            {
                this.autoSortWhenRowsAdded = value;
            }
        }

        private int textHeight;
        /// <summary>
        /// Height of the letter A in the grid font, measured on every paint; 0 before the first
        /// paint.
        /// </summary>
        public int TextHeight
        {
            get
            {
                return textHeight;
            }
        }

        private int fixedColumnCount;
        /// <summary>
        /// Negative values are ignored. With a value above 0, the first columns keep their place
        /// while scrolling, scrollable columns are shown or hidden whole, and proportional width
        /// adjustment is skipped.
        /// </summary>
        public int FixedColumnCount
        {
            get
            {
                return this.fixedColumnCount;
            }
            set
            {
                if (value < 0)
                {
                    return;
                }

                this.fixedColumnCount = value;
            }
        }

        /// <summary>
        /// Owner of the column chooser dialog; when null the dialog opens without an owner and
        /// keeps its own TopMost setting.
        /// </summary>
        public Form ParentForm { get; set; }

        public bool InEditMode
        {
            get
            {
                return this.inEditMode;
            }
        }

        [Description("Gets whether a column-Filter is opened")]
        [Category("Behavior")]
        public bool InFilterMode
        {
            get
            {
                return this.inFilterMode;
            }
        }

        [Description("Gets or sets the horizontal scrollbar")]
        [Category("Behavior")]
        public HScrollBarEx HorizontalScrollBar
        {
            get
            {
                return this.horizScrollBar;
            }
            set
            {
                this.horizScrollBar = value;
            }
        }

        [Description("Gets or sets the vertical scrollbar")]
        [Category("Behavior")]
        public VScrollBarEx VerticalScrollBar
        {
            get
            {
                return this.vertScrollBar;
            }
            set
            {
                this.vertScrollBar = value;
            }
        }

        /// <summary>
        /// Without a binding manager the getter returns null. The setter clears the active element,
        /// creates the manager on demand and applies the binding with the current DataMember;
        /// assigning null drops the manager, so DataSourceChanged then has nothing to report.
        /// </summary>
        [Category("Databinding")]
        [Description("Gets or sets the datasource for databinding")]
        [TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
        [DefaultValue(null)]
        public object DataSource
        {
            get
            {
                if (this.dataBindingMgr == null)
                {
                    return null;
                }

                return dataBindingMgr.DataSource;
            }
            set
            {
                if (value == this.DataSource)
                {
                    return;
                }

                this.ActiveElement = null;


                if (dataBindingMgr == null)
                {
                    dataBindingMgr = new TreeListDataBindingManager(this);
                    dataBindingMgr.ApplyDataBinding(value, this.DataMember);
                }
                else
                {
                    dataBindingMgr.ApplyDataBinding(value, this.DataMember);
                    if (value == null)
                    {
                        dataBindingMgr = null;
                    }
                }

                OnDataSourceChanged(EventArgs.Empty);
            }
        }

        private TreeListDataBindingManager dataBindingMgr;

        /// <summary>
        /// Returns an empty string while no binding manager exists; setting it creates a manager
        /// even before any data source is assigned.
        /// </summary>
        [Category("Databinding")]
        [Description("Gets or sets the field to use as the binding member")]
        [DefaultValue("")]
        [System.ComponentModel.Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
        public string DataMember
        {
            get
            {
                if (dataBindingMgr == null)
                {
                    return string.Empty;
                }

                return dataBindingMgr.DataMember;
            }
            set
            {
                if (value == this.DataMember)
                {
                    return;
                }

                if (dataBindingMgr == null)
                {
                    dataBindingMgr = new TreeListDataBindingManager(this);
                }

                dataBindingMgr.ApplyDataBinding(this.DataSource, value);
                OnDataMemberChanged(EventArgs.Empty);

            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Chooses what to sort from the grouping state. Ungrouped data sorts the top-level rows.
        /// When the sort column is the grouping column at position 0 the top-level groups are
        /// sorted, and at position k the children of groups on level k - 1. A sort column that is
        /// not grouped sorts the rows inside each group.
        /// </summary>
        public void DoSort()
        {
            if (this.SortColumn != null)
            {
                if (!this.IsGrouped)
                {
                    if (this.rows != null)
                    {
                        this.rows.ApplySort();
                    }
                }
                else if (this.SortColumn.Grouped)
                {
                    int groupIndex = this.GetTreeListGroupIndex(this.SortColumn);
                    if (groupIndex == 0)
                    {
                        this.groups.ApplySort();
                    }
                    else
                    {
                        this.SortGroupsInGroup(this.groups, groupIndex);
                    }
                }
                else
                {
                    this.SortRowsInGroup(this.groups);
                }
            }

            // Repaints even when there is no sort column, so clearing the sort column shows the
            // header without its sort glyph.
            this.Invalidate();
        }

        /// <summary>
        /// Shows the column chooser as a modal dialog owned by ParentForm, copying its TopMost
        /// value so the dialog is not hidden behind it; form and chooser control are disposed when
        /// it closes.
        /// </summary>
        private void ChooseGridColumns(string formHeaderText, FormStartPosition formStartPosition)
        {
            using (ColumnChooserForm chooserForm = new ColumnChooserForm())
            {
                using (ColumnChooserControl chooserControl = new ColumnChooserControl())
                {
                    chooserForm.SetColumnChooser(chooserControl, this);
                    chooserForm.ShowIcon = false;
                    chooserForm.ControlBox = false;
                    chooserForm.Text = formHeaderText;
                    chooserForm.StartPosition = formStartPosition;
                    chooserForm.Owner = this.ParentForm;
                    if (this.ParentForm != null)
                    {
                        chooserForm.TopMost = this.ParentForm.TopMost;
                    }

                    chooserForm.ShowDialog(this.ParentForm);
                }
            }
        }

        /// <summary>
        /// Toggles the group box and relabels the clicked item so it names the action its next
        /// click will take.
        /// </summary>
        private void cmiShowGridGroupBox_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
            {
                return;
            }

            this.ShowGroupBox = !this.ShowGroupBox;
            menuItem.Text = this.ShowGroupBox ? this.HideGroupBoxMenuItemText : this.ShowGroupBoxMenuItemText;
        }

        private void cmiChooseContainerColumns_Click(object sender, EventArgs e)
        {
            this.ChooseGridColumns(this.ChooseGridColumnsMenuItemText, FormStartPosition.CenterParent);
        }

        private void cmiAutoResizeAllColumns_Click(object sender, EventArgs e)
        {
            this.SetMatchingWidthForAllColumns();
        }

        /// <summary>
        /// Relabels the items by position each time the menu opens, so item 0 names the group-box
        /// action that fits the current state and item 1 picks up a changed chooser text.
        /// </summary>
        private void customizeGridMenu_Opened(object sender, EventArgs e)
        {
            ContextMenuStrip menu = sender as ContextMenuStrip;
            if (menu != null && menu.Items.Count > 0)
            {
                menu.Items[0].Text = this.ShowGroupBox ? this.HideGroupBoxMenuItemText : this.ShowGroupBoxMenuItemText;
                menu.Items[1].Text = this.ChooseGridColumnsMenuItemText;
            }
        }

        /// <summary>
        /// Refreshes the cached right-to-left flag and reinitializes the renderer so it can draw
        /// mirrored.
        /// </summary>
        private void TreeListView_RightToLeftChanged(object sender, EventArgs e)
        {
            this.rightToLeft = this.RightToLeft == RightToLeft.Yes;
            if (this.Renderer == null)
            {
                return;
            }

            this.Renderer.Initialize(this);
        }

        private void VerticalScrollBar_VisibleChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        public void CancelEdit()
        {
            ITreeListEditor treeListEditor = this.editor as ITreeListEditor;
            if (this.editor == null)
            {
                return;
            }

            treeListEditor.CancelEdit();
        }

        /// <summary>
        /// Opens an editor over a cell: with mouse true the cell comes from the last press hit
        /// test, otherwise from ActiveElement, which must be a cell. The grid is scrolled to show
        /// the cell, an editor of the column's type is created, bound through an EditorController,
        /// given the cell value and focused.
        /// </summary>
        public void BeginEdit(bool mouse)
        {
            // Disposes any running editor first, so only one editor control exists at a time.
            this.HideEditor();
            TreeListRow r;
            TreeListColumn c;
            TreeListCell cell;
            if (mouse)
            {
                r = this.mouseDownHitTestData.Element as TreeListRow;
                if (r == null)
                {
                    return;
                }

                // ColIndex is -1 when the press was outside every column, which leaves nothing to
                // edit.
                if (this.mouseDownHitTestData.ColIndex == -1)
                {
                    return;
                }

                c = this.Columns[this.mouseDownHitTestData.ColIndex];
                cell = r.Cells[c.Index];
            }
            else
            {
                // In row selection ActiveElement is usually a row, so the keyboard path only edits
                // when a cell is active.
                cell = this.ActiveElement as TreeListCell;
                if (cell == null)
                {
                    return;
                }

                r = cell.ParentRow;
                c = cell.ParentColumn;
            }

            // Image cells are never edited.
            if (cell is ImageCell)
            {
                return;
            }

            // When the helper scrolls to bring the cell into view, Update forces a paint at once
            // so the row and column bounds used to place the editor belong to the new scroll
            // position.
            if (this.keyboardInput.ScrollAlignLeft(cell) || this.keyboardInput.ScrollAlignTop(cell))
            {
                this.Update();
            }

            // The cell is notified before the AllowEdit check, so OnEdit runs even for read-only
            // columns.
            cell.OnEdit();
            if (c == null)
            {
                return;
            }

            if (!c.AllowEdit)
            {
                return;
            }

            // The filter row uses the column's filter-row editor type and other rows the normal
            // editor type. A type that is not an ITreeListEditor or not a Control leaves editor
            // null and the method stops.
            ITreeListEditor editor = Activator.CreateInstance(r is TreeListFilterRow ? c.FilterRowEditor : c.Editor) as ITreeListEditor;

            this.editor = editor as Control;
            if (this.editor == null)
            {
                return;
            }

            this.editor.RightToLeft = this.RightToLeft;

            // The host covers the column's width minus its right pixel and the row's height minus
            // its top pixel; for example a column spanning 100 to 200 and a row spanning 50 to 72
            // give a host from (100,51) to (199,72).
            this.editorHost.Bounds = Rectangle.FromLTRB(c.Bounds.Left, r.Bounds.Top + 1, c.Bounds.Right - 1, r.Bounds.Bottom);

            // set the font like the grid-font
            this.editorHost.Font = this.Font;
            this.editorHost.Editor = editor;

            EditorController controller = new EditorController(this, cell, this.editorHost);
            // EditorInitialized is raised after the editor gets its controller but before it
            // receives the cell value, so handlers can configure the editor before data is loaded.
            editor.Initialize(controller);
            this.OnEditorInitialized(new EditorEventArgs(controller));
            editor.Data = controller.Cell.Value;
            this.editorHost.Visible = true;
            this.editor.Focus();
            // inEditMode is set before BeginEdit, so handlers reached from the editor's BeginEdit
            // already see the grid in edit mode.
            this.inEditMode = true;
            editor.BeginEdit();
        }

        /// <summary>
        /// Commits the running editor. A handler of BeforeCellValueChange can set Error, which
        /// shows an error icon next to the editor and leaves the edit open; otherwise the editor
        /// applies its value unless Cancel was set. OnAfterCellValueChange runs in both cases, then
        /// the editor is closed.
        /// </summary>
        public void ApplyEdit()
        {
            this.errorProviderCells.Clear();
            if (this.editor != null)
            {
                ITreeListEditor treeListEditor = this.editor as ITreeListEditor;
                // A negative padding of -20 moves the error icon 20 pixels toward the editor so it
                // sits over its right part instead of outside the host.
                this.errorProviderCells.SetIconPadding(this.editor, -20);
                CellCancelEventArgs changeArgs = new CellCancelEventArgs(treeListEditor.Cell, treeListEditor.Data);
                this.OnBeforeCellValueChange(changeArgs);
                if (!string.IsNullOrEmpty(changeArgs.Error))
                {
                    this.errorProviderCells.SetError(this.editor, changeArgs.Error);
                    return;
                }

                if (!changeArgs.Cancel)
                {
                    treeListEditor.ApplyEdit();
                }

                this.OnAfterCellValueChange(changeArgs);
            }

            this.inEditMode = false;
            this.HideEditor();
        }

        public ITreeListEditor GetCurrentEditor()
        {
            return this.editor as ITreeListEditor;
        }

        /// <summary>
        /// Ends edit mode without applying anything; inEditMode is cleared even when no editor
        /// exists. The editor is disposed and focus returns to the grid so keyboard input goes to
        /// the grid again.
        /// </summary>
        public void HideEditor()
        {
            this.inEditMode = false;
            if (this.editor == null)
            {
                return;
            }

            this.editorHost.BorderStyle = BorderStyle.None;
            this.editorHost.Controls.Clear();
            this.editor.Dispose();
            this.editor = null;
            this.editorHost.Visible = false;
            // Keeps the grid selectable so the following Focus call succeeds.
            this.SetStyle(ControlStyles.Selectable, true);
            this.Focus();
        }

        private IFilterControl columnFilterControl;
        public IFilterControl GetCurrentColumnFilter()
        {
            return this.columnFilterControl;
        }

        /// <summary>
        /// Opens the column's filter control below its header. The popup starts at the column's
        /// left edge and is right-aligned with the column when it would pass the data area. For
        /// example, data width 500, column 400..480 and popup width 200: 200 is more than 500 -
        /// 399, so the popup spans 280..480.
        /// </summary>
        public void ShowColumnFilter(TreeListColumn column)
        {
            this.HideColumnFilter();
            this.columnFilterControl = Activator.CreateInstance(column.Filter.ControlType) as IFilterControl;

            Control filterControl = this.columnFilterControl as Control;
            if (this.columnFilterControl == null)
            {
                return;
            }

            this.columnFilterControl.Initialize(this, column);
            Rectangle bounds = column.Bounds;

            int leftDiff = bounds.Left - 1;
            // The event is raised before the popup is measured, so a handler that resizes the
            // filter control affects its placement.
            this.OnColumnFilterInitialized(new ColumnFilterEventArgs(this.columnFilterControl, column));

            if (filterControl.Width > this.renderContext.Data.Width - leftDiff)
            {
                leftDiff = bounds.Right - filterControl.Width;
            }

            this.filterHost.Bounds = Rectangle.FromLTRB(leftDiff, bounds.Bottom, leftDiff + filterControl.Width, bounds.Bottom + filterControl.Height);
            this.filterHost.Font = this.Font;
            this.filterHost.Filter = this.columnFilterControl;
            this.filterHost.Visible = true;

            filterControl.Focus();
            this.inFilterMode = true;
        }

        public virtual void OnColumnFilterInitialized(ColumnFilterEventArgs columnFilterEventArgs)
        {
            if (this.ColumnFilterInitialized == null)
            {
                return;
            }

            this.ColumnFilterInitialized(this, columnFilterEventArgs);
        }

        /// <summary>
        /// Closes the filter popup if one exists, disposing its control, and always gives focus
        /// back to the grid.
        /// </summary>
        public void HideColumnFilter()
        {
            this.inFilterMode = false;
            if (this.columnFilterControl != null)
            {
                this.filterHost.BorderStyle = BorderStyle.None;
                this.filterHost.Controls.Clear();

                Control filterControl = this.columnFilterControl as Control;

                if (filterControl != null)
                {
                    filterControl.Dispose();
                }

                this.columnFilterControl = null;

                this.filterHost.Visible = false;
            }

            this.SetStyle(ControlStyles.Selectable, true);
            this.Focus();
        }

        /// <summary>
        /// Runs after rows are painted, once rowsHeight is known, and sizes both bars from the
        /// layout. The horizontal bar is used when visible columns, plus the vertical bar when it
        /// is shown, are wider than the data area and columns are not proportional; the vertical
        /// bar when rowsHeight exceeds the data height. A hidden bar resets its range, value and
        /// offset to 0.
        /// </summary>
        private void AdjustScrollBars()
        {
            this.SuspendLayout();

            try
            {
                bool canScrollHoriz = this.scrollBars == ScrollBars.Both || this.scrollBars == ScrollBars.Horizontal;
                bool layoutChanged = false;
                int numColumns = this.Columns.GetColumnCount();
                int gridWidth = this.Columns.GetVisibleColumnsWidth();
                // Both bars are forced to SCROLLBAR_SIZE thickness on every call.
                int hHeight = this.horizScrollBar.Height = SCROLLBAR_SIZE;
                int vWidth = this.vertScrollBar.Width = SCROLLBAR_SIZE;

                // if rows are bigger than contentsize then we need to decrease width
                if (this.vertScrollBar.Visible)
                {
                    gridWidth += this.vertScrollBar.Width;
                }

                if (canScrollHoriz && gridWidth > this.renderContext.Data.Width)
                {
                    if (hHeight <= this.ClientRectangle.Height)
                    {
                        int oldHeight = this.renderContext.Data.Height;
                        layoutChanged = true;
                        if (layoutChanged)
                        {
                            if (this.renderContext.RowHeadersVisible)
                            {
                                // When the columns overflow, the row-header strip is shortened by
                                // the bar height so headers do not run under the horizontal bar.
                                this.renderContext.RowHeaders.Height -= hHeight;
                            }
                        }
                        else
                        {
                            this.renderContext.Data.Height = oldHeight;
                        }
                    }
                }

                if (canScrollHoriz && !layoutChanged && gridWidth > this.renderContext.Data.Width && hHeight <= this.renderContext.Data.Height)
                {
                    // make room for the vert sb        
                    if (this.renderContext.ColumnHeadersVisible)
                    {
                        this.renderContext.ColumnHeaders.Width += vWidth;
                    }

                    this.renderContext.Data.Width += vWidth;
                    this.renderContext.Data.Height -= hHeight + 1;
                }

                // Width of the horizontal bar: row headers plus data width, minus one bar width
                // when rows need vertical scrolling. For example 22 + 600 - 18 = 604 when rows are
                // taller than the data area.
                int actualWidth = this.rowsHeight > this.renderContext.Data.Height
                                    ? this.renderContext.RowHeaders.Width + this.renderContext.Data.Width - SCROLLBAR_SIZE
                                    : this.renderContext.RowHeaders.Width + this.renderContext.Data.Width;

                if (layoutChanged && numColumns > 0 && this.ColumnAdjustMode != ColumnAdjustMode.Proportional)
                {
                    // adjust the max scroll width
                    int scrollDistance = gridWidth - this.renderContext.Data.Width;

                    // apply scroll bar
                    this.horizScrollBar.Minimum = 0;
                    // The range is the column overflow plus the width of the first scrollable
                    // column after the fixed ones, or plus 0 when there are no fixed columns.
                    this.horizScrollBar.Maximum = scrollDistance + GetColumnWidthAfterFixedColumns();
                    this.horizScrollBar.SmallChange = 1;
                    this.horizScrollBar.LargeChange = 10;
                    this.horizScrollBar.Enabled = this.Enabled;
                    this.horizScrollBar.Bounds = new Rectangle(this.renderContext.Inside.X, this.ClientRectangle.Bottom - this.horizScrollBar.Height - 1, actualWidth, this.horizScrollBar.Height);
                    this.horizScrollBar.Visible = true;
                    this.horizScrollBar.Invalidate();
                    // The bar's height is recorded so the vertical range below includes the space
                    // the horizontal bar takes.
                    this.renderContext.ScrollbarOffsetY = this.horizScrollBar.Height;
                }
                else
                {
                    // hide h scroll bar
                    this.horizScrollBar.Visible = false;
                    // Hiding the bar also resets horizontalOffset, so columns snap back to their
                    // unscrolled positions.
                    this.horizontalOffset = 0;
                    this.horizScrollBar.Enabled = false;
                    this.horizScrollBar.Minimum = 0;
                    this.horizScrollBar.Maximum = 1;
                    this.horizScrollBar.SmallChange = 1;
                    this.horizScrollBar.LargeChange = 1;
                    this.horizScrollBar.Value = 0;
                    this.renderContext.ScrollbarOffsetY = 0;
                }

                if (this.rowsHeight > this.renderContext.Data.Height)
                {
                    int scrollBarOffset = this.renderContext.Data.Y;
                    int contentSize = this.renderContext.Data.Height;
                    // Left edge of the vertical bar in left-to-right layout: the right end of data
                    // plus row headers minus the bar width plus 1, with the row-header width
                    // removed again when row headers are hidden.
                    int rowHeadersToRightPosition = this.renderContext.Data.Width + this.rowHeadersWidth - vWidth + 1;
                    if (this.ShowRowHeaders == false)
                    {
                        rowHeadersToRightPosition -= this.RowHeadersWidth;
                    }

                    // if column headers are visible use the column headers to calc
                    if (this.renderContext.ColumnHeadersVisible)
                    {
                        // With column headers shown, the bar starts at the header top and its
                        // length includes the header height, the filter row and the summary row.
                        scrollBarOffset = this.renderContext.ColumnHeaders.Y;
                        contentSize += this.renderContext.ColumnHeaders.Height;
                    }

                    int realBottom = contentSize + this.renderContext.FilterRow.Height;
                    int scrollBarVerticalPos = scrollBarOffset + 1;
                    int realContentheight = realBottom + this.renderContext.SummaryRow.Height - 1;

                    // apply scroll bar and set bounds
                    this.vertScrollBar.Minimum = 0;
                    // The scroll range is how far the content extends below the data area; for
                    // example rowsHeight 1000 with data height 400 and no horizontal bar gives
                    // 600.
                    this.vertScrollBar.Maximum = this.rowsHeight + this.renderContext.ScrollbarOffsetY
                                                    - this.renderContext.Data.Height;
                    this.vertScrollBar.SmallChange = 1;
                    this.vertScrollBar.LargeChange = 10;
                    this.vertScrollBar.Bounds = new Rectangle(this.RightToLeft == RightToLeft.Yes ? 1 : rowHeadersToRightPosition, scrollBarVerticalPos, this.vertScrollBar.Width, realContentheight);
                    this.vertScrollBar.Enabled = this.Enabled;
                    this.vertScrollBar.Visible = true;
                    this.vertScrollBar.Invalidate();
                    // Re-read from the bar after its range was set so verticalOffset matches the
                    // bar's Value.
                    this.verticalOffset = this.vertScrollBar.Value;
                    this.renderContext.ScrollbarOffsetX = this.vertScrollBar.Width;
                }
                else
                {
                    this.vertScrollBar.Visible = false;
                    this.verticalOffset = 0;
                    this.vertScrollBar.SmallChange = 1;
                    this.vertScrollBar.Enabled = false;
                    this.vertScrollBar.Minimum = 0;
                    this.vertScrollBar.Maximum = 1;
                    this.vertScrollBar.LargeChange = 1;
                    this.vertScrollBar.Value = 0;
                    this.renderContext.ScrollbarOffsetX = 0;
                }
            }
            finally
            {
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Returns the width of the first visible column with painted bounds at or after position
        /// FixedColumnCount in SortedColumns, or 0 when there are no fixed columns or no such
        /// column; AdjustScrollBars adds it to the horizontal range.
        /// </summary>
        private int GetColumnWidthAfterFixedColumns()
        {
            if (this.FixedColumnCount <= 0)
            {
                return 0;
            }

            for (int i = this.FixedColumnCount; i < this.Columns.SortedColumns.Length; i++)
            {
                TreeListColumn col = this.Columns.SortedColumns[i];
                if (col.Visible)
                {
                    if (!col.Bounds.IsEmpty)
                    {
                        return col.Bounds.Width;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Scrolling moves cells away from the fixed-position editor and filter popup, so both are
        /// closed before repainting at the new offset.
        /// </summary>
        private void horizScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            this.horizontalOffset = e.NewValue;
            if (this.inEditMode)
            {
                this.HideEditor();
            }

            if (this.inFilterMode)
            {
                this.HideColumnFilter();
            }

            this.Invalidate();
        }

        /// <summary>
        /// Same handling as the Scroll event, so setting Value from code also closes the editor and
        /// filter and repaints.
        /// </summary>
        private void horizScrollBar_ValueChanged(object sender, EventArgs e)
        {
            this.horizontalOffset = this.horizScrollBar.Value;
            if (this.inEditMode)
            {
                this.HideEditor();
            }

            if (this.inFilterMode)
            {
                this.HideColumnFilter();
            }

            this.Invalidate();
        }

        /// <summary>
        /// Keeps verticalOffset in step when Value is set from code, for example by ScrollIntoView
        /// or the page methods.
        /// </summary>
        private void vertScrollBar_ValueChanged(object sender, EventArgs e)
        {
            this.verticalOffset = this.vertScrollBar.Value;
            if (this.inEditMode)
            {
                this.HideEditor();
            }

            if (this.inFilterMode)
            {
                this.HideColumnFilter();
            }

            this.Invalidate();
        }

        private void vertScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            this.verticalOffset = e.NewValue;
            if (this.inEditMode)
            {
                this.HideEditor();
            }

            if (this.inFilterMode)
            {
                this.HideColumnFilter();
            }

            this.Invalidate();
        }

        /// <summary>
        /// Reapplies the current source and member whenever the binding context changes, and
        /// reports a reset through DataBindingComplete only when the manager then has a currency
        /// manager.
        /// </summary>
        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            if (this.dataBindingMgr == null)
            {
                return;
            }

            this.dataBindingMgr.ApplyDataBinding(this.DataSource, this.DataMember);
            if (this.dataBindingMgr.CurrencyManager == null)
            {
                return;
            }

            this.OnDataBindingComplete(ListChangedType.Reset);
        }

        /// <summary>
        /// Raises DataBindingComplete with a reset only while a binding manager exists, so clearing
        /// DataSource reports nothing.
        /// </summary>
        internal void OnDataSourceChanged(EventArgs eventArgs)
        {
            if (this.dataBindingMgr == null)
            {
                return;
            }

            this.OnDataBindingComplete(ListChangedType.Reset);
        }

        private void OnDataMemberChanged(EventArgs eventArgs)
        {
            if (this.dataBindingMgr == null)
            {
                return;
            }

            this.OnDataBindingComplete(ListChangedType.Reset);
        }

        /// <summary>
        /// Repaints only the cell's last painted rectangle; empty bounds mean the cell was not laid
        /// out in the last paint, and nothing is invalidated.
        /// </summary>
        public void Refresh(TreeListCell cell)
        {
            if (cell.Bounds.IsEmpty)
            {
                return;
            }

            this.Invalidate(cell.Bounds, false);
        }

        public void AddSummarizer(TreeListColumn column, SummarizerBase summarizer)
        {
            this.summarizers.AddSummarizer(column, summarizer);
        }

        public void ApplyColumnSummarizers()
        {
            this.ApplyColumnSummarizers(this.Rows);
        }

        /// <summary>
        /// Resets every summarizer, feeds each cell of every top-level row to the summarizers of
        /// the column at the same position, then lets them calculate. Children of rows are not
        /// included.
        /// </summary>
        private void ApplyColumnSummarizers(TreeListRowCollection rows)
        {
            this.summarizers.Reset();
            foreach (TreeListRow lTreeListRow in rows)
            {
                int index = 0;

                foreach (TreeListCell lTreeListCell in lTreeListRow.Cells)
                {
                    foreach (SummarizerBase summarizerBase in this.summarizers.GetSummarizers(this.Columns[index]))
                    {
                        summarizerBase.Summarize(lTreeListCell);
                    }

                    index++;
                }
            }

            this.summarizers.Calculate();
        }

        /// <summary>
        /// Clears filter state recursively: rows become visible, their previous/next links are cut
        /// and SelectionIndex is set to 0. Only children of expanded rows are visited.
        /// </summary>
        public void ResetFilters(TreeListRowCollection rows)
        {
            foreach (TreeListRow lTreeListRow in rows)
            {
                lTreeListRow.Visible = true;
                lTreeListRow.PreviousRow = null;
                lTreeListRow.NextRow = null;
                lTreeListRow.SelectionIndex = 0;
                if (lTreeListRow.HasChildren && lTreeListRow.IsExpanded)
                {
                    this.ResetFilters(lTreeListRow.Children);
                }
            }
        }

        public void ApplyGlobalFilter()
        {
            this.globalFilter.Apply(this.Rows);
        }

        /// <summary>
        /// Runs the applied filter of each visible column, in collection order, against the
        /// top-level Rows collection, so later filters act on what earlier ones left visible only
        /// if the filters combine that way themselves.
        /// </summary>
        public void ApplyColumnFilters(TreeListRowCollection rows)
        {
            foreach (TreeListColumn col in this.Columns)
            {
                if (col.Visible && col.HasColumnFilter && col.Filter.IsApplied)
                {
                    col.Filter.Apply(this.Rows, col);
                }
            }
        }


        /// <summary>
        /// Sets the column to the widest full cell width among rows painted in the last paint, so
        /// rows scrolled out of view do not count. Nothing happens with no painted rows, or for
        /// columns that are hidden, grouped or not resizable.
        /// </summary>
        public void SetMatchingWidthForColumn(TreeListColumn column)
        {
            if (this.visibleRows.Count == 0)
            {
                return;
            }

            if (!column.AllowResize || !column.Visible)
            {
                return;
            }

            if (column.Grouped)
            {
                return;
            }

            // widthSetting stays true until the 20 ms timer ticks, which keeps the mouse-up of the
            // double-click from sorting or finishing a resize.
            this.widthSetting = true;
            this.dblClickTimer.Tick += new EventHandler(this.DblClickTimer_Tick);
            this.dblClickTimer.Interval = 20;
            this.dblClickTimer.Start();
            int max = 0;
            foreach (TreeListRow row in this.visibleRows)
            {
                max = Math.Max(row.GetCell(column).GetFullWidth(), max);
            }

            column.SetWidth(max);
        }

        private void DblClickTimer_Tick(object sender, EventArgs e)
        {
            this.dblClickTimer.Stop();
            this.widthSetting = false;
        }

        /// <summary>
        /// Fits each eligible column in collection order and repaints once at the end.
        /// </summary>
        public void SetMatchingWidthForAllColumns()
        {
            foreach (TreeListColumn col in this.Columns)
            {
                this.SetMatchingWidthForColumn(col);
            }

            this.Invalidate();
        }

        /// <summary>
        /// Scrolls so the row's Y position becomes the top of the vertical range; the position
        /// comes from walking groups or rows, is clamped to the bar maximum, and setting Value
        /// updates verticalOffset through ValueChanged. Does nothing while the vertical bar is
        /// hidden.
        /// </summary>
        public void ScrollIntoView(TreeListRow row)
        {
            if (!this.VerticalScrollBar.Visible)
            {
                return;
            }

            int yPosvisible = 0;
            bool done = false;

            // Find the Y position of the row, by recursing down the grouping / rows
            if (this.groups.Count > 0)
            {
                TreeElementUtil.FindYPosInGroups(row, this.groups, this.GroupHeight, ref yPosvisible, ref done);
            }
            else
            {
                TreeElementUtil.FindYPosInRows(row, this.rows, ref yPosvisible, ref done);
            }

            // Do not allow the scroll pos to go past the end if the bars
            if (yPosvisible > this.VerticalScrollBar.Maximum)
            {
                yPosvisible = this.VerticalScrollBar.Maximum;
            }

            // Set the scroll bar to the relevant Y height
            this.VerticalScrollBar.Value = yPosvisible;
        }

        /// <summary>
        /// Creates a row attached to this grid without adding it to any collection.
        /// </summary>
        public TreeListRow CreateRow()
        {
            return new TreeListRow(this);
        }

        #region grouping

        /// <summary>
        /// Appends the column as the next grouping level (levels start at 1) and regroups. At least
        /// one column must stay ungrouped, so with 4 columns at most 3 can be grouped.
        /// GroupByColumns throws in tree mode or while row headers are shown.
        /// </summary>
        private void AddGroupingColumn(TreeListColumn column)
        {
            if (this.groupingColumns == null)
            {
                this.groupingColumns = new List<TreeListColumn>();
            }

            // Can't group on the last column
            if (this.groupingColumns.Count >= this.Columns.Count - 1)
            {
                return;
            }

            column.GroupLevel = this.groupingColumns.Count + 1;
            this.groupingColumns.Add(column);
            this.GroupByColumns(this.groupingColumns);
        }

        /// <summary>
        /// Called after every column move, not only for grouped columns: the column is taken out of
        /// the grouping list if present, its Grouped flag cleared and grouping rebuilt; removing
        /// the last grouping column passes null, which ungroups.
        /// </summary>
        private void RemoveGroupingColumn(TreeListColumn currentDragColumn)
        {
            if (this.groupingColumns == null)
            {
                return;
            }

            if (this.groupingColumns.Contains(currentDragColumn))
            {
                this.groupingColumns.Remove(currentDragColumn);
                currentDragColumn.GroupLevel = -1;
                if (this.groupingColumns.Count == 0)
                {
                    this.groupingColumns = null;
                }
            }

            currentDragColumn.Grouped = false;
            this.GroupByColumns(this.groupingColumns);
        }

        /// <summary>
        /// Rebuilds grouping from scratch for the given columns; null removes all grouping. Grouping
        /// by columns throws ArgumentException in tree mode or while row headers are shown; removing
        /// it (null) works in both. The old group collection
        /// is kept only to copy expansion state into the new groups.
        /// </summary>
        public void GroupByColumns(IList<TreeListColumn> columns)
        {
            if (this.TreeMode && columns != null)
            {
                throw (new ArgumentException("grouping in treemode not possible"));
            }

            if (this.ShowRowHeaders && columns != null)
            {
                throw (new ArgumentException("row-headers when grouping not possible"));
            }

            this.groupingColumns = columns;

            // The previous groups are kept only so AssignRowsToGroups can copy their expansion and
            // selection state into the new groups.
            var oldGroups = this.groups;
            this.groups = new TreeListGroupCollection(this);

            // Clears every column's Grouped flag first so only the requested columns end up
            // marked.
            foreach (TreeListColumn c in this.Columns)
            {
                c.Grouped = false;
            }

            if (this.groupingColumns != null)
            {
                foreach (TreeListColumn c in this.groupingColumns)
                {
                    c.Grouped = true;
                }

                this.AssignRowsToGroups(oldGroups);
            }
            else
            {
                // Without grouping, rows lose their parent group so row painting no longer indents
                // them under a group.
                foreach (TreeListRow row in this.Rows)
                {
                    row.ParentGroup = null;
                }
            }

            this.Refresh();
        }

        /// <summary>
        /// Sorts the child groups of every group on level - 1, descending only into expanded
        /// groups. For example, grouped by Country then City, sorting by City gives level 1, so the
        /// city groups under each level-0 country group are sorted.
        /// </summary>
        private void SortGroupsInGroup(TreeListGroupCollection groups, int level)
        {
            foreach (TreeListGroup group in groups)
            {
                if (group.Children != null)
                {
                    if (group.Level == level - 1)
                    {
                        group.Children.ApplySort();
                    }
                }

                if (group.IsExpanded)
                {
                    this.SortGroupsInGroup(group.Children, level);
                }
            }
        }

        /// <summary>
        /// Position of the column in groupingColumns, or -1 when it is not a grouping column.
        /// </summary>
        private int GetTreeListGroupIndex(TreeListColumn groupingColumn)
        {
            int index = 0;
            foreach (TreeListColumn col in this.groupingColumns)
            {
                if (col == groupingColumn)
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// Sorts the rows of each group that holds rows and descends only into expanded groups;
        /// since DoRowGrouping leaves rows only on the deepest groups, rows under collapsed groups
        /// are not re-sorted by this call.
        /// </summary>
        private void SortRowsInGroup(TreeListGroupCollection groups)
        {
            foreach (TreeListGroup group in groups)
            {
                if (group.Rows != null)
                {
                    group.Rows.ApplySort();
                }

                if (group.IsExpanded)
                {
                    this.SortRowsInGroup(group.Children);
                }
            }
        }

        #endregion

        /// <summary>
        /// The scheme is reapplied once a window handle exists, so colours chosen before creation
        /// reach the renderer and its scrollbar renderer.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.ApplyColorScheme();
        }

        /// <summary>
        /// Applies the colour scheme to the renderer and its scrollbar renderer; does nothing
        /// unless the renderer is the scheme-based one.
        /// </summary>
        private void ApplyColorScheme()
        {
            if (!(this.renderer is MetroTreeListRenderer))
            {
                return;
            }

            ((MetroTreeListRenderer)this.renderer).ApplyColorScheme(this.colorScheme);
            ((ScrollBarExRendererMetro)((MetroTreeListRenderer)this.renderer).GetScrollBarRenderer()).ApplyColorScheme(this.colorScheme);
        }

        /// <summary>
        /// Null is ignored; otherwise selection is applied through the shared selection helper.
        /// </summary>
        public void SelectElement(TreeListElement element)
        {
            if (element == null)
            {
                return;
            }

            SelectionUtil.SelectElement(element, true, true);
        }

        /// <summary>
        /// Sets every row, and recursively every child row, to the current default height.
        /// </summary>
        private void SetNewRowHeightForAllRows(TreeListRowCollection rows)
        {
            foreach (TreeListRow cRow in rows)
            {
                cRow.Height = this.rowHeight;
                if (cRow.HasChildren)
                {
                    this.SetNewRowHeightForAllRows(cRow.Children);
                }
            }
        }

        /// <summary>
        /// Removes a child row from its parent's children and a top-level row from Rows; the
        /// collections raise no repaint here.
        /// </summary>
        public void Remove(TreeListRow row)
        {
            if (row.ParentRow != null)
            {
                row.ParentRow.Children.Remove(row);
            }
            else
            {
                this.Rows.Remove(row);
            }
        }

        /// <summary>
        /// Rebuilds grouping with the current columns, keeping the expansion state of matching
        /// groups.
        /// </summary>
        public void RefreshGrouping()
        {
            this.GroupByColumns(this.groupingColumns);
        }

        /// <summary>
        /// Walks a copy from the end, because removing a row also takes the row and its cells out
        /// of SelectedElements. A selected cell stands for its row.
        /// </summary>
        public void RemoveSelectedRows()
        {
            TreeListElement[] sel = this.SelectedElements.ToArray();

            for (int i = sel.Length - 1; i >= 0; i--)
            {
                this.Remove(sel[i] as TreeListRow ?? ((TreeListCell)sel[i]).ParentRow);
            }

            // One synchronous repaint after all removals.
            this.Refresh();
        }

        /// <summary>
        /// Maps a point to an element using the regions from the last ComputeLayout and bounds
        /// stored during the last paint. The group box is checked first, then the corner header,
        /// column headers, data area, row headers and filter row; the last five are mutually
        /// exclusive.
        /// </summary>
        public HitTestData HitTest(int x, int y)
        {
            HitTestData result = new HitTestData();

            if (this.renderContext.GroupBox.Contains(x, y))
            {
                // With no grouping columns the group box reports GroupHeader with no element;
                // otherwise only a point on one of the grouped-column chips returns that column.
                if (this.groupingColumns == null)
                {
                    result.ElementType = TreeListElementType.GroupHeader;
                    result.Element = null;
                }
                else
                {
                    foreach (TreeListColumn col in this.groupingColumns)
                    {
                        if (col.Bounds.Contains(x, y))
                        {
                            result.ElementType = TreeListElementType.GroupHeader;
                            result.Element = col;
                        }
                    }
                }
            }

            if (this.renderContext.RowColumnHeader.Contains(x, y))
            {
                result.Element = null;
                result.ColIndex = -1;
                result.RowIndex = -1;
                result.ElementType = TreeListElementType.RowColumnHeader;
            }
            else if (this.renderContext.ColumnHeaders.Contains(x, y))
            {
                TreeListColumn col = this.Columns.GetColumnByXCoord(x);
                if (col != null)
                {
                    result.Element = col;
                    result.ColIndex = col.Index;
                    result.RowIndex = -1;
                    result.ElementType = TreeListElementType.ColumnHeader;
                }
            }
            else if (this.renderContext.Data.Contains(x, y))
            {
                if (!this.IsGrouped)
                {
                    this.FindRowByY(x, y, result);
                }
                else
                {
                    // In grouped data a point on a group band wins over any row at the same
                    // height.
                    if (this.FindGroupByY(x, y, result))
                    {
                        result.ElementType = TreeListElementType.Group;
                    }
                    else
                    {
                        this.FindRowByY(x, y, result);
                    }
                }
            }
            else if (this.renderContext.RowHeaders.Contains(x, y))
            {
                this.FindRowHeaderByY(x, y, result);
                result.ElementType = TreeListElementType.RowHeader;
            }
            else if (this.renderContext.FilterRow.Contains(x, y) && y < this.renderContext.FilterRow.Bottom - DEFAULT_FILTERROW_LINEHEIGHT)
            {
                this.FindFilterRowByY(x, y, result);
                result.ElementType = TreeListElementType.Row;
            }

            return result;
        }

        /// <summary>
        /// The filter row is not in visibleRows, so its hit is built here from the column under x
        /// and the filterRow instance.
        /// </summary>
        private void FindFilterRowByY(int x, int y, HitTestData result)
        {
            TreeListColumn tc = this.Columns.GetColumnByXCoord(x);
            result.ColIndex = tc != null ? tc.Index : -1;

            result.Element = this.filterRow;
        }

        /// <summary>
        /// Finds the painted row whose span, including its details expansion strip, contains y. The
        /// loop does not stop at the first match, so when spans touch the later row wins. For a row
        /// at Y 100, height 22 and strip height 9 the span is 100 to 130.
        /// </summary>
        private void FindRowByY(int x, int y, HitTestData result)
        {
            if (this.visibleRows == null)
            {
                return;
            }

            foreach (TreeListRow row in this.visibleRows)
            {
                bool hasDetails = row.RowDetails != null;
                // The details strip height comes from DetailsExpansionBounds, which is only set
                // when details are painted, so it is 0 until then.
                int rowBottom = row.Bounds.Y + row.Height + this.GetRowDetailsExpansionHeight(row) - 1;
                if (y >= row.Bounds.Y && y <= rowBottom)
                {
                    result.RowIndex = row.SelectionIndex;

                    TreeListColumn tc = this.Columns.GetColumnByXCoord(x);
                    result.ColIndex = tc != null ? tc.Index : -1;
                    result.Element = row;
                    result.ElementType = TreeListElementType.Row;

                    // A point inside the row's details strip is reported as the expansion
                    // indicator so a click toggles the details instead of selecting.
                    if (hasDetails)
                    {
                        if (row.DetailsExpansionBounds.Contains(x, y))
                        {
                            result.ElementType = TreeListElementType.RowDetailsExpansionIndicator;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first painted group whose vertical span contains y, bottom edge included; x
        /// is ignored, so the whole band width counts.
        /// </summary>
        private bool FindGroupByY(int x, int y, HitTestData result)
        {
            foreach (TreeListGroup group in this.visibleGroups)
            {
                if (y < group.Bounds.Y)
                {
                    continue;
                }

                if (y > group.Bounds.Y + group.Bounds.Height)
                {
                    continue;
                }

                result.Element = group;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Row headers report VisibleIndex while FindRowByY reports SelectionIndex; the bottom edge
        /// is inclusive and later rows win, so a y on the boundary of two rows picks the lower one.
        /// </summary>
        private void FindRowHeaderByY(int x, int y, HitTestData result)
        {
            if (this.visibleRows == null)
            {
                return;
            }

            foreach (TreeListRow row in this.visibleRows)
            {
                if (y >= row.Bounds.Y)
                {
                    if (y <= row.Bounds.Y + row.Height)
                    {
                        result.RowIndex = row.VisibleIndex;
                        result.Element = row;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selection to the painted row at the given index, keeping the active cell's
        /// column in cell selection. Nothing happens when there is no active element of the right
        /// kind, and an index outside visibleRows is swallowed by the empty catch.
        /// </summary>
        public void SelectVisibleRowOrCell(int visibleRowIndex)
        {
            if (this.SelectionType == SelectionType.Cell)
            {
                TreeListCell activeCell = this.ActiveElement as TreeListCell;
                if (activeCell == null)
                {
                    return;
                }

                try
                {
                    TreeListCell cell = this.VisibleRows[visibleRowIndex].GetCell(activeCell.ParentColumn.Index);
                    SelectionUtil.ApplySingleCellSelect(this, cell);
                }
                catch
                {
                }
            }
            else if (this.SelectionType == SelectionType.Row)
            {
                if (!(this.ActiveElement is TreeListRow))
                {
                    return;
                }

                try
                {
                    SelectionUtil.ApplySingleRowSelect(this, this.VisibleRows[visibleRowIndex]);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// After a page scroll, reselects the row or cell at the same painted position as the
        /// active one, using its VisibleIndex in the freshly painted visibleRows; for example if
        /// the active row was the fifth painted row, the fifth row of the new page is selected.
        /// </summary>
        private void SelectRowOrCellAtPage()
        {
            if (this.SelectionType == SelectionType.Cell)
            {
                TreeListCell activeCell = this.ActiveElement as TreeListCell;
                if (activeCell == null)
                {
                    return;
                }

                try
                {
                    TreeListCell cell = this.VisibleRows[activeCell.ParentRow.VisibleIndex].GetCell(activeCell.ParentColumn.Index);
                    SelectionUtil.ApplySingleCellSelect(this, cell);
                }
                catch
                {
                }
            }
            else if (this.SelectionType == SelectionType.Row)
            {
                TreeListRow activeRow = this.ActiveElement as TreeListRow;
                if (activeRow == null)
                {
                    return;
                }

                try
                {
                    SelectionUtil.ApplySingleRowSelect(this, this.VisibleRows[activeRow.VisibleIndex]);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sum of the heights of rows painted in the last paint, partly visible ones included; the
        /// page methods use it as the page size.
        /// </summary>
        public int GetVisibleRowsHeight()
        {
            int height = 0;
            foreach (TreeListRow row in this.VisibleRows)
            {
                height += row.Bounds.Height;
            }

            return height;
        }

        /// <summary>
        /// At the end of the range the last painted row is selected; otherwise the bar advances by
        /// one page, clamped to Maximum (value 100 with page 300 and maximum 350 gives 350), and
        /// Update repaints at once so visibleRows holds the new page before reselecting.
        /// </summary>
        public void ScrollPageDown()
        {
            if (!this.vertScrollBar.Visible)
            {
                return;
            }

            if (this.vertScrollBar.Value == this.vertScrollBar.Maximum)
            {
                this.SelectVisibleRowOrCell(this.VisibleRows.Count - 1);
            }
            else
            {
                int value = this.vertScrollBar.Value + this.GetVisibleRowsHeight();
                this.vertScrollBar.Value = value <= this.vertScrollBar.Maximum ? value : this.VerticalScrollBar.Maximum;
                this.Update();
                this.SelectRowOrCellAtPage();
            }

            this.Refresh();
        }

        /// <summary>
        /// Mirror of ScrollPageDown: at the top the first painted row is selected, otherwise the
        /// bar moves back by one page, clamped to Minimum.
        /// </summary>
        public void ScrollPageUp()
        {
            if (!this.vertScrollBar.Visible)
            {
                return;
            }

            if (this.vertScrollBar.Value == this.vertScrollBar.Minimum)
            {
                this.SelectVisibleRowOrCell(0);
            }
            else
            {
                int value = this.vertScrollBar.Value - this.GetVisibleRowsHeight();
                this.vertScrollBar.Value = value >= this.vertScrollBar.Minimum ? value : this.VerticalScrollBar.Minimum;
                this.Update();
                this.SelectRowOrCellAtPage();
            }

            this.Refresh();
        }

        /// <summary>
        /// Walks SortedColumns from the end and returns the first visible column, or null.
        /// </summary>
        public TreeListColumn GetLastVisibleColumn()
        {
            for (int i = this.Columns.Count - 1; i >= 0; i--)
            {
                TreeListColumn col = this.Columns.SortedColumns[i];
                if (col.Visible)
                {
                    return col;
                }
            }

            return null;
        }

        /// <summary>
        /// Walks Columns in collection order, not SortedColumns, and returns the first visible one,
        /// or null.
        /// </summary>
        public TreeListColumn GetFirstVisibleColumn()
        {
            foreach (TreeListColumn col in this.Columns)
            {
                if (col.Visible)
                {
                    return col;
                }
            }

            return null;
        }

        /// <summary>
        /// Only top-level rows are checked; returns the first whose Visible flag is true, or null.
        /// </summary>
        public TreeListRow GetFirstUnfilteredRow()
        {
            foreach (TreeListRow row in this.Rows)
            {
                if (row.Visible)
                {
                    return row;
                }
            }

            return null;
        }

        public TreeListRow GetFirstVisibleRow()
        {
            if (this.visibleRows == null)
            {
                return null;
            }

            if (this.visibleRows.Count == 0)
            {
                return null;
            }

            return this.visibleRows[0];
        }

        /// <summary>
        /// Requires a paint to have run, since visibleRows is null before the first paint.
        /// </summary>
        public TreeListRow GetLastVisibleRow()
        {
            if (this.visibleRows.Count == 0)
            {
                return null;
            }

            return this.visibleRows[this.visibleRows.Count - 1];
        }

        /// <summary>
        /// VisibleIndex is only assigned to rows painted in the last paint, so for other rows this
        /// reads whatever value was assigned last.
        /// </summary>
        public bool IsFirstVisibleRow(TreeListRow row)
        {
            return row.VisibleIndex == 0;
        }

        public bool IsLastVisibleRow(TreeListRow row)
        {
            if (this.visibleRows.Count == 0)
            {
                return false;
            }

            TreeListRow lastVisibleRow = this.visibleRows[this.visibleRows.Count - 1];
            return row == lastVisibleRow;
        }

        /// <summary>
        /// The displayed flag is set after the event, so RowsDisplayed fires on the first paint
        /// only.
        /// </summary>
        public virtual void OnRowsDisplayed()
        {
            if (this.displayed)
            {
                return;
            }

            if (this.RowsDisplayed != null)
            {
                this.RowsDisplayed(this, EventArgs.Empty);
            }

            this.displayed = true;
        }

        public virtual void OnBoundColumnsGenerated()
        {
            if (this.BoundColumnsGenerated == null)
            {
                return;
            }

            this.BoundColumnsGenerated(this, EventArgs.Empty);
        }

        public virtual void OnGroupExpanded(TreeListGroup group)
        {
            if (this.GroupExpanded == null)
            {
                return;
            }

            this.GroupExpanded(this, new GroupEventArgs(group));
        }

        public virtual void OnGroupCollapsed(TreeListGroup group)
        {
            if (this.GroupCollapsed == null)
            {
                return;
            }

            this.GroupCollapsed(this, new GroupEventArgs(group));
        }

        /// <summary>
        /// The data item, not the grid, becomes the sender of RowDataBound.
        /// </summary>
        public virtual void OnRowDataBound(object dataItem, TreeListRow row)
        {
            if (this.RowDataBound == null)
            {
                return;
            }

            RowEventArgs e = new RowEventArgs(row);
            this.RowDataBound(dataItem, e);
        }

        public virtual void OnDataBindingComplete(ListChangedType listChangedType)
        {
            if (this.DataBindingComplete == null)
            {
                return;
            }

            this.DataBindingComplete(this, new TreeListBindingCompleteEventArgs(listChangedType));
        }

        public virtual void OnBeforeRowDisplay(TreeListRow row)
        {
            if (this.BeforeRowDisplay == null)
            {
                return;
            }

            this.BeforeRowDisplay(this, new RowEventArgs(row));
        }

        /// <summary>
        /// Lays out the row's details below it: first a strip from the row bottom, 1 pixel plus
        /// ExpansionIndicatorHeight tall, then, when expanded, the details area below the strip.
        /// With a row bottom at 122 and an indicator height of 8, the strip covers 122 to 131, and
        /// the details area starts at 131.
        /// </summary>
        private void OnRowDetailsPaint(TreeListRow row, Graphics g)
        {
            if (this.RowDetailsPaint == null)
            {
                return;
            }

            if (row == null || row.RowDetails == null)
            {
                return;
            }

            // paint the expansion-line
            row.DetailsExpansionBounds = Rectangle.FromLTRB(
                row.Bounds.Left + 1, row.Bounds.Bottom, row.Bounds.Right, row.Bounds.Bottom + 1 + row.RowDetails.ExpansionIndicatorHeight);

            if (row.RowDetails.ExpansionIndicatorHeight > 0)
            {
                this.Renderer.PaintRowDetailsExpansionIndicator(g, row, row == this.hoveredRowDetailsExpansionIndicator);
            }

            if (!row.RowDetails.IsExpanded)
            {
                return;
            }

            // The details area has RowDetails.Height minus the indicator height, so the strip and
            // the area together use the height that GetRowDetailsHeight adds for expanded details.
            Rectangle detailsBounds = Rectangle.FromLTRB(
                row.DetailsExpansionBounds.Left,
                row.DetailsExpansionBounds.Bottom,
                row.DetailsExpansionBounds.Right,
                row.DetailsExpansionBounds.Bottom + row.RowDetails.Height - row.RowDetails.ExpansionIndicatorHeight);
            this.RowDetailsPaint(this, new RowDetailsEventArgs(row, g, detailsBounds));
        }

        public virtual void OnAfterRowDisplay(TreeListRow row)
        {
            if (this.AfterRowDisplay == null)
            {
                return;
            }

            this.AfterRowDisplay(this, new RowEventArgs(row));
        }

        public virtual void OnBeforeRowExpand(RowExpandEventArgs e)
        {
            if (this.BeforeRowExpand == null)
            {
                return;
            }

            this.BeforeRowExpand(this, e);
        }

        public virtual void OnAfterRowExpand(RowEventArgs e)
        {
            if (this.AfterRowExpand == null)
            {
                return;
            }

            this.AfterRowExpand(this, e);
        }

        public virtual void OnBeforeRowCollapse(RowCollapseEventArgs e)
        {
            if (this.BeforeRowCollapse == null)
            {
                return;
            }

            this.BeforeRowCollapse(this, e);
        }

        public virtual void OnAfterRowCollapse(RowEventArgs e)
        {
            if (this.AfterRowCollapse == null)
            {
                return;
            }

            this.AfterRowCollapse(this, e);
        }

        public virtual void OnBeforeRowAdd(SYSALIN.Controls.Grid.Events.RowCancelEventArgs e)
        {
            if (this.BeforeRowAdd == null)
            {
                return;
            }

            this.BeforeRowAdd(this, e);
        }

        public virtual void OnBeforeRowRemove(SYSALIN.Controls.Grid.Events.RowCancelEventArgs e)
        {
            if (this.BeforeRowRemove == null)
            {
                return;
            }

            this.BeforeRowRemove(this, e);
        }

        public virtual void OnBeforeGrouping()
        {
            if (this.BeforeGrouping == null)
            {
                return;
            }

            this.BeforeGrouping(this, EventArgs.Empty);
        }

        public virtual void OnAfterGrouping()
        {
            if (this.AfterGrouping == null)
            {
                return;
            }

            this.AfterGrouping(this, EventArgs.Empty);
        }

        public virtual void OnBeforeCellValueChange(CellCancelEventArgs e)
        {
            if (this.BeforeCellValueChange == null)
            {
                return;
            }

            this.BeforeCellValueChange(this, e);
        }

        /// <summary>
        /// Before raising AfterCellValueChange, writes the new value into the bound list item: the
        /// item is found by the row's BoundIndex and the property by the column's DataPropertyName,
        /// matched case-sensitively. A failing write cancels the current edit and the exception is
        /// discarded. An override that skips this base method also skips the write.
        /// </summary>
        public virtual void OnAfterCellValueChange(CellCancelEventArgs e)
        {
            // update the datasource
            if (this.DataSource != null)
            {
                object o = this.dataBindingMgr.CurrencyManager.List[e.Cell.ParentRow.BoundIndex.Value];
                PropertyDescriptor prop = this.dataBindingMgr.CurrencyManager.GetItemProperties().Find(e.Cell.ParentColumn.DataPropertyName, false);
                try
                {
                    if (o != null && prop != null)
                    {
                        prop.SetValue(o, e.NewValue);
                    }

                    this.dataBindingMgr.CurrencyManager.EndCurrentEdit();
                }
                catch
                {
                    this.dataBindingMgr.CurrencyManager.CancelCurrentEdit();
                }
            }

            if (this.AfterCellValueChange == null)
            {
                return;
            }

            this.AfterCellValueChange(this, e);
        }

        public virtual void OnEditorInitialized(EditorEventArgs e)
        {
            if (this.EditorInitialized == null)
            {
                return;
            }

            this.EditorInitialized(this, e);
        }

        public virtual void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (this.EditorKeyDown == null)
            {
                return;
            }

            this.EditorKeyDown(sender, e);
        }

        public virtual void OnEditorKeyUp(object sender, KeyEventArgs e)
        {
            if (this.EditorKeyUp == null)
            {
                return;
            }

            this.EditorKeyUp(sender, e);
        }

        public virtual void OnBeforeSelectionChange(TreeListElementCancelEventArgs e)
        {
            if (this.BeforeSelectionChange == null)
            {
                return;
            }

            this.BeforeSelectionChange(this, e);
        }

        public virtual void OnAfterSelectionChanged(TreeListElementEventArgs e)
        {
            if (this.AfterSelectionChange == null)
            {
                return;
            }

            this.AfterSelectionChange(this, e);
        }

        public virtual void OnDoubleClick(TreeListElementEventArgs e)
        {
            if (this.DoubleClickElement == null)
            {
                return;
            }

            this.DoubleClickElement(this, e);
        }

        public virtual void OnClickElement(TreeListElementEventArgs e)
        {
            if (this.ClickElement == null)
            {
                return;
            }

            this.ClickElement(this, e);
        }

        /// <summary>
        /// The element may be null when the pointer is over no element.
        /// </summary>
        public virtual void OnHoverElement(HitTestData data)
        {
            if (this.HoverElement == null)
            {
                return;
            }

            this.HoverElement(this, new TreeListElementEventArgs(this, data.Element));
        }

        /// <summary>
        /// Raises DoubleClickElement for the element of the last press, then acts on it: a
        /// double-click on a header's right resize zone fits the column, and one on a row outside
        /// its expand glyph starts editing the pressed cell.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (this.mouseDownHitTestData != null)
            {
                TreeListElementEventArgs ea = new TreeListElementEventArgs(this);
                if (this.mouseDownHitTestData.ElementType != TreeListElementType.Row)
                {
                    ea.RelatedElement = this.mouseDownHitTestData.Element;
                }

                this.OnDoubleClick(ea);

                if (this.mouseDownHitTestData.ElementType == TreeListElementType.ColumnHeader)
                {
                    TreeListColumn col = (TreeListColumn)this.mouseDownHitTestData.Element;
                    if (col != null)
                    {
                        if (col.ResizeBounds.Contains(e.X, e.Y))
                        {
                            this.SetMatchingWidthForColumn(col);
                        }
                    }
                }

                if (this.mouseDownHitTestData.ElementType == TreeListElementType.Row)
                {
                    TreeListRow row = this.mouseDownHitTestData.Element as TreeListRow;
                    if (row != null)
                    {
                        if (!row.ExpansionBounds.Contains(e.X, e.Y))
                        {
                            this.BeginEdit(true);
                        }
                    }
                }
            }

            base.OnMouseDoubleClick(e);
        }

        public virtual void OnItemDrag(ItemDragEventArgs e)
        {
            if (this.ItemDrag == null)
            {
                return;
            }

            this.ItemDrag(this, e);
        }

        /// <summary>
        /// Moves the bar to 0, which scrolls to the top through ValueChanged; does nothing while
        /// the bar is hidden.
        /// </summary>
        public void ScrollToFirstRow()
        {
            if (!this.VerticalScrollBar.Visible)
            {
                return;
            }

            this.VerticalScrollBar.Value = 0;
        }

        /// <summary>
        /// Target value is rowsHeight minus the control height plus the heights of column headers,
        /// group box and horizontal bar; for example 1000 - 400 + 23 + 0 + 0 = 623. SetValueClamped
        /// keeps it inside the bar's range.
        /// </summary>
        public void ScrollToLastRow()
        {
            if (!this.VerticalScrollBar.Visible)
            {
                return;
            }

            this.VerticalScrollBar.SetValueClamped(this.rowsHeight - this.Height
                                            + this.renderContext.ColumnHeaders.Height
                                            + this.renderContext.GroupBox.Height
                                            + ((this.HorizontalScrollBar.Visible) ? this.HorizontalScrollBar.Height : 0));
        }

        /// <summary>
        /// Selects every top-level row or every cell of them according to SelectionType, then
        /// repaints.
        /// </summary>
        public void SelectAll()
        {
            if (this.SelectionType == SelectionType.Row)
            {
                SelectionUtil.SelectRows(this.Rows, true);
            }
            else if (this.SelectionType == SelectionType.Cell)
            {
                SelectionUtil.SelectCells(this.Rows, true);
            }

            this.Invalidate();
        }

        /// <summary>
        /// Handles, in this order: row dragging, which raises ItemDrag and stops; an ongoing
        /// resize, which only repaints the indicator; a header drag, which tracks the drop target;
        /// and otherwise hover, drag-selection and resize cursors from a hit test.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.mousePosition = e.Location;
            if ((e.Button == MouseButtons.Left) && (this.rowsDragging.Count > 0))
            {
                this.OnItemDrag(new ItemDragEventArgs(MouseButtons.Left, this.rowsDragging.ToList()));
                return;
            }

            if (this.resizeHandler.IsResizeElementSet)
            {
                this.Invalidate();
                return;
            }

            // The cursor is reset on every move and set back to a split cursor below only while
            // the pointer is over a resize zone.
            this.Cursor = Cursors.Default;

            if (this.currentDragColumn != null)
            {
                this.columnMoving = true;
                TreeListColumn column = this.columns.GetColumnByXCoord(e.X);
                if (column != null)
                {
                    // The drop side is chosen by the target's centre: for a column spanning 200 to
                    // 300, x 240 lies left of 250 and drops before it, x 260 after it.
                    int halfColWidth = (int)(column.Width / 2.0);
                    Rectangle r = column.Bounds;
                    int colCenter = halfColWidth + r.Left;
                    this.columnMovingTo = column;
                    this.columnMoveBefore = e.X < colCenter;
                }

                this.Invalidate();
                return;
            }

            // The hit test is taken 3 pixels left of and 2 pixels above the pointer, so hover
            // follows painted bounds with that shift.
            HitTestData result = this.HitTest(e.X - 3, e.Y - 2);
            this.OnHoverElement(result);
            if (result.ElementType == TreeListElementType.Row)
            {
                // With the left button held, moving across rows extends the selection in the
                // current selection mode.
                if ((e.Button == MouseButtons.Left) && this.MultiSelect)
                {
                    if (this.selectionType == SelectionType.Row)
                    {
                        if (result.Element != null)
                        {
                            this.mouseInput.ApplyMouseRowSelection(e, result.Element as TreeListRow, true);
                        }
                    }
                    else if (this.selectionType == SelectionType.Cell)
                    {
                        if (result.Element != null)
                        {
                            TreeListCell cell = (result.Element as TreeListRow).GetCell(result.ColIndex);
                            this.mouseInput.ApplyMouseCellSelection(e, cell, true);
                        }
                    }
                }

                if (result.Element != null)
                {
                    TreeListCell cell = (result.Element as TreeListRow).GetCell(result.ColIndex);
                    if (cell != null)
                    {
                        // The previous cell gets a leave notification only when the pointer moved
                        // to a different cell, then the current cell gets a hover notification on
                        // every move.
                        if (this.HoveredCell != null && !ReferenceEquals(cell, this.HoveredCell))
                        {
                            this.HoveredCell.OnMouseLeave(e);
                        }

                        cell.OnMouseHover(e);
                    }

                    this.HoveredCell = cell;
                    this.HoveredRow = result.Element as TreeListRow;
                }
                else
                {
                    this.HoveredRow = null;
                    this.HoveredCell = null;
                }

                this.HoveredColumn = null;
                this.currentDragColumn = null;
            }
            else if (result.ElementType == TreeListElementType.ColumnHeader || result.ElementType == TreeListElementType.GroupHeader)
            {
                // During a column resize the column being resized is used, so its resize cursor
                // stays while the pointer wanders over other headers.
                TreeListColumn column = this.resizeHandler.CurrentResizeColumn == null ?
                                        result.Element as TreeListColumn : this.resizeHandler.CurrentResizeColumn;

                if (this.AllowResizeColumns && result.ElementType == TreeListElementType.ColumnHeader && column != null)
                {
                    if (column.AllowResize)
                    {
                        // The split cursor appears over both resize zones: the column's own right
                        // edge and the zone that belongs to the previous column.
                        if (column.ResizeBounds.Contains(e.X, e.Y) || column.ResizeBounds2.Contains(e.X, e.Y))
                        {
                            this.Cursor = Cursors.VSplit;
                        }
                    }
                }

                if (column != this.hoveredColumn)
                {
                    // Assigning null first clears IsHovered on the old column before the new one
                    // is marked.
                    this.HoveredColumn = null;
                    this.HoveredColumn = result.Element as TreeListColumn;
                }

                this.HoveredRow = null;
                this.HoveredCell = null;
            }
            else
            {
                this.HoveredColumn = null;
                this.currentDragColumn = null;
                this.HoveredRow = null;
                this.HoveredCell = null;
            }

            this.HoveredRowDetailsExpansionIndicator = result.ElementType == TreeListElementType.RowDetailsExpansionIndicator ? result.Element as TreeListRow : null;
            // Row resizing starts here rather than in OnMouseDown: once the pointer moves while
            // the press point lies in a row's resize zone, that row becomes the row being resized.
            if (result.ElementType == TreeListElementType.RowHeader)
            {
                TreeListRow row = this.resizeHandler.CurrentResizeRow == null ?
                                        result.Element as TreeListRow : this.resizeHandler.CurrentResizeRow;

                if (this.AllowResizeRows && row != null)
                {
                    if (row.ResizeBounds.Contains(e.X, e.Y))
                    {
                        this.Cursor = Cursors.HSplit;
                    }

                    if (!this.mousePressPoint.IsEmpty)
                    {
                        if (row.ResizeBounds.Contains(this.mousePressPoint))
                        {
                            this.resizeHandler.CurrentResizeRow = row;
                            this.Cursor = Cursors.HSplit;
                        }
                    }
                }

                if (row != this.hoveredRowHeader)
                {
                    this.HoveredRowHeader = null;
                    this.HoveredRowHeader = result.Element as TreeListRow;
                }

                this.HoveredRow = null;
                this.HoveredCell = null;
            }
            else
            {
                this.HoveredRowHeader = null;
            }
        }

        /// <summary>
        /// Closes any filter popup and commits any running edit before handling the press. A left
        /// press stores its hit test and, depending on the element, starts row or cell selection,
        /// toggles a group or row details, selects all, starts a column resize, opens a column
        /// filter or starts a header drag.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.pressedCell = null;
            if (this.inFilterMode)
            {
                this.HideColumnFilter();
            }

            if (this.inEditMode)
            {
                this.ApplyEdit();
            }

            if (e.Button == MouseButtons.Left)
            {
                this.mousePressPoint = new Point(e.X, e.Y);
                // The hit test is taken 3 pixels left of the pointer; the stored result is what
                // BeginEdit(true) and OnMouseDoubleClick use later.
                HitTestData result = this.HitTest(e.X - 3, e.Y); // Ignore grid line...
                this.mouseDownHitTestData = result;
                if (result.ElementType == TreeListElementType.Row || result.ElementType == TreeListElementType.RowHeader)
                {
                    TreeListRow row = result.Element as TreeListRow;
                    if (row != null)
                    {
                        TreeListCell cell = row.GetCell(result.ColIndex);
                        // Selection is skipped while the row-resize cursor is shown, so pressing
                        // on a resize zone does not change the selection.
                        if (this.selectionType == SelectionType.Row && this.Cursor != Cursors.HSplit)
                        {
                            if (cell != null)
                            {
                                this.pressedCell = cell;
                                cell.OnMouseDown(e);
                            }

                            this.mouseInput.ApplyMouseRowSelection(e, row, false);
                        }
                        else if (this.selectionType == SelectionType.Cell && cell != null
                            && result.ElementType == TreeListElementType.Row && this.Cursor != Cursors.HSplit)
                        {
                            this.pressedCell = cell;
                            cell.OnMouseDown(e);
                            this.mouseInput.ApplyMouseCellSelection(e, cell, false);
                        }
                    }
                }
                else if (result.ElementType == TreeListElementType.Group)
                {
                    TreeListGroup group = result.Element as TreeListGroup;
                    if (group != null)
                    {
                        // A group only toggles when the press lands on its expand glyph; elsewhere
                        // on the band nothing happens.
                        if (group.ExpansionBounds.Contains(e.X, e.Y))
                        {
                            group.IsExpanded = !group.IsExpanded;
                            if (group.IsExpanded)
                            {
                                this.OnGroupExpanded(group);
                            }
                            else
                            {
                                this.OnGroupCollapsed(group);
                            }
                        }
                    }
                }
                else if (result.ElementType == TreeListElementType.RowColumnHeader)
                {
                    this.SelectAll();
                }
                else if (result.ElementType == TreeListElementType.RowDetailsExpansionIndicator)
                {
                    TreeListRow row = result.Element as TreeListRow;
                    row.RowDetails.IsExpanded = !row.RowDetails.IsExpanded;
                    this.Invalidate();
                }
                else if (result.ElementType == TreeListElementType.ColumnHeader || result.ElementType == TreeListElementType.GroupHeader)
                {
                    TreeListColumn column = result.Element as TreeListColumn;
                    if (column != null)
                    {
                        // The right edge zone resizes this column, while the left edge zone
                        // resizes the previous visible column, since that edge is its right
                        // border.
                        if (column.ResizeBounds.Contains(this.mousePressPoint))
                        {
                            if (column.AllowResize)
                            {
                                this.resizeHandler.CurrentResizeColumn = column;
                                this.Cursor = Cursors.VSplit;
                            }
                        }
                        else if (column.ResizeBounds2.Contains(this.mousePressPoint))
                        {
                            TreeListColumn col = column.GetPrevVisibleColumn();
                            if (col != null && col.AllowResize)
                            {
                                this.resizeHandler.CurrentResizeColumn = col;
                                this.Cursor = Cursors.VSplit;
                            }
                        }
                        else
                        {
                            // A press on the filter glyph opens the filter; only elsewhere on the
                            // header does a drag start, and only when reordering is allowed.
                            if (column.HasColumnFilter && column.Filter.HasUI && column.FilterBounds.Contains(this.mousePressPoint))
                            {
                                this.ShowColumnFilter(column);
                            }
                            else if (this.AllowReorderColumns)
                            {
                                this.currentDragColumn = column;
                                this.columnMovingTo = column;
                            }
                        }
                    }
                }
            }

            // Drag candidates are taken from the selection for any mouse button, in reverse order
            // of SelectedElements.
            if (this.allowDrag)
            {
                this.rowsDragging.Clear();
                for (int x = this.selectedElements.Count - 1; x >= 0; x--)
                {
                    this.rowsDragging.Add(this.selectedElements[x]);
                }
            }

            base.OnMouseDown(e);
        }

        private bool customizeMenuEnabled;
        /// <summary>
        /// Handles clicks on rows and column headers. A right click on a header opens the customize
        /// menu when enabled. A right click on a row adjusts the selection, as described below,
        /// before showing RowContextMenu, and a left click raises ClickElement and forwards the
        /// click to the cell. A right click elsewhere shows RowContextMenu too.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e != null)
            {
                HitTestData result = this.HitTest(e.X, e.Y);
                TreeListElement element = result.Element;
                if (element != null &&
                    (result.ElementType == TreeListElementType.Row ||
                     result.ElementType == TreeListElementType.ColumnHeader))
                {
                    if (element is TreeListColumn)
                    {
                        if (e.Button == MouseButtons.Right && this.customizeMenuEnabled && this.customizeGridMenu.Items.Count > 0)
                        {
                            this.customizeGridMenu.Show(this.PointToScreen(e.Location));
                        }
                    }
                    else if (element is TreeListRow)
                    {
                        TreeListCell cell = (element as TreeListRow).GetCell(result.ColIndex);
                        if (e.Button == MouseButtons.Right)
                        {
                            if (this.RowContextMenu != null)
                            {
                                if (this.MultiSelect)
                                {
                                    if (this.SelectionType == SelectionType.Row)
                                    {
                                        // With Control held, a right click adds an unselected row
                                        // to the selection; without it, the clicked row replaces
                                        // the selection only when at most one element is selected,
                                        // so a multi-selection survives and the menu applies to
                                        // all of it.
                                        if (ModifierKeys == Keys.Control)
                                        {
                                            if (!element.IsSelected)
                                            {
                                                this.SelectElement(element);
                                            }
                                        }
                                        else
                                        {
                                            if (this.SelectedElements.Count <= 1)
                                            {
                                                this.SelectedElements.ClearAndRemoveSelection();
                                                this.SelectElement(element);
                                            }
                                        }
                                    }
                                    else if (this.SelectionType == SelectionType.Cell)
                                    {
                                        if (ModifierKeys == Keys.Control)
                                        {
                                            this.OnClickElement(new TreeListElementEventArgs(this, element));
                                            if (cell != null)
                                            {
                                                cell.OnMouseClick(e);
                                            }
                                        }
                                        else
                                        {
                                            if (this.SelectedElements.Count <= 1)
                                            {
                                                this.SelectedElements.ClearAndRemoveSelection();
                                                this.SelectElement(element);
                                            }

                                            this.OnClickElement(new TreeListElementEventArgs(this, element));
                                            if (cell != null)
                                            {
                                                cell.OnMouseClick(e);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Without multi-select, a right click on an unselected row
                                    // selects only that row; on an already selected row the
                                    // selection stays as it is.
                                    if (!element.IsSelected)
                                    {
                                        this.SelectedElements.ClearAndRemoveSelection();
                                        this.SelectElement(element);
                                        this.OnClickElement(new TreeListElementEventArgs(this, element));
                                        if (cell != null)
                                        {
                                            cell.OnMouseClick(e);
                                        }
                                    }
                                }

                                this.RowContextMenu.Show(this.PointToScreen(e.Location));
                            }
                            else
                            {
                                // Without a row context menu, a right click selects only the
                                // clicked row and raises ClickElement.
                                this.SelectedElements.ClearAndRemoveSelection();
                                this.SelectElement(element);
                                this.OnClickElement(new TreeListElementEventArgs(this, element));
                                if (cell != null)
                                {
                                    cell.OnMouseClick(e);
                                }
                            }
                        }
                        else if (e.Button == MouseButtons.Left)
                        {
                            // Left clicks raise ClickElement without an element in the arguments;
                            // the clicked cell gets its own click notification.
                            this.OnClickElement(new TreeListElementEventArgs(this));
                            if (cell != null)
                            {
                                cell.OnMouseClick(e);
                            }
                        }
                    }
                }
                else
                {
                    // If we right clicked outside the context of any rows, also show the row context menu
                    // This way we can apply it to the whole of the grid and not just rows in the cell area
                    // i.e. left and right of the row area at the edges of the grid.
                    if (this.RowContextMenu != null && e.Button == MouseButtons.Right)
                    {
                        this.RowContextMenu.Show(this.PointToScreen(e.Location));
                    }
                }
            }

            base.OnMouseClick(e);
        }

        /// <summary>
        /// Sorts by a clicked header unless in design mode, sorting is off, an automatic fit just
        /// ran, a filter is open, a column is being dragged or resized, or the cursor is not the
        /// default one, such as over a resize zone. Clicking the current sort column, or an
        /// unsorted column, toggles its direction before the SortColumn setter sorts.
        /// </summary>
        private void SortByColumn(TreeListColumn sortColumn)
        {
            if (this.DesignMode)
            {
                return;
            }

            if (!this.AllowSort || this.widthSetting || this.inFilterMode || this.columnMoving || this.resizeHandler.CurrentResizeColumn != null || this.Cursor != Cursors.Default)
            {
                return;
            }

            if (sortColumn == null)
            {
                return;
            }

            if (this.sortColumn == sortColumn || sortColumn.SortDirection == SortOrder.None)
            {
                sortColumn.ToggleSortDirection();
            }

            this.SortColumn = sortColumn;
        }

        /// <summary>
        /// The pressed cell gets its mouse-up for any button; everything else only happens for the
        /// left button. Header clicks sort here, on release. A release on a row either toggles its
        /// expansion glyph or completes the selection, and a header drag ends by grouping or moving
        /// the column. Resizes are finished and all press and drag state is cleared.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (this.pressedCell != null)
            {
                this.pressedCell.OnMouseUp(e);
            }

            this.pressedCell = null;

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            this.rowsDragging.Clear();

            HitTestData result = this.HitTest(e.X, e.Y);
            if (result.ElementType == TreeListElementType.ColumnHeader || result.ElementType == TreeListElementType.GroupHeader)
            {
                // columnMoving is still set here after a drag and only cleared at the end of this
                // method, so SortByColumn skips sorting when a header was dragged.
                this.SortByColumn(result.Element as TreeListColumn);
            }
            else if (result.ElementType == TreeListElementType.Row)
            {
                TreeListRow row = result.Element as TreeListRow;
                if (row != null)
                {
                    // Rows whose children are loaded on demand also get the glyph toggle, so
                    // expanding them can trigger their loading.
                    if ((row.HasChildren || row.ChildrenLazy) && row.ExpansionBounds.Contains(e.X, e.Y))
                    {
                        if (!row.IsExpanded)
                        {
                            this.ExpandRow(row);
                        }
                        else
                        {
                            this.CollapseRow(row);
                        }
                    }
                    else
                    {
                        TreeListCell cell = row.GetCell(result.ColIndex);
                        if (this.selectionType == SelectionType.Row && this.Cursor != Cursors.HSplit)
                        {
                            this.mouseInput.ApplyMouseRowUpSelect(e, row);
                        }
                        else if (this.selectionType == SelectionType.Cell && result.ElementType == TreeListElementType.Row)
                        {
                            this.mouseInput.ApplyMouseCellUpSelect(e, cell);
                        }
                    }
                }
            }

            if (this.currentDragColumn != null)
            {
                // Dropping an ungrouped column in the visible group box groups by it; any other
                // drop below the header top on a different column moves it there.
                if (this.ShowGroupBox && this.renderContext.GroupBox.Contains(e.Location) && !this.currentDragColumn.Grouped) // adding grouping
                {
                    this.AddGroupingColumn(this.currentDragColumn);
                }
                else if (this.currentDragColumn != this.columnMovingTo && e.Y > this.renderContext.ColumnHeaders.Top)
                {
                    // MoveColumn shifts the columns in between and returns the dragged column's
                    // new visible index, so the column cache is rebuilt after the move.
                    this.currentDragColumn.VisibleIndex = this.MoveColumn(this.columnMovingTo.VisibleIndex);
                    this.RemoveGroupingColumn(this.currentDragColumn);
                    this.Columns.UpdateColumnCache();
                    if (result.ElementType == TreeListElementType.ColumnHeader)
                    {
                        this.HoveredColumn = this.columnMovingTo;
                    }
                }
            }

            // Skipped right after an automatic fit, so the double-click's release does not also
            // apply a manual resize.
            if (!this.widthSetting)
            {
                this.resizeHandler.CheckForNextColumnWidths(e.X, this.rightToLeft);
                this.resizeHandler.CheckForNewRowHeight(e.Y);
            }

            this.Cursor = Cursors.Default;
            this.mousePressPoint = Point.Empty;
            this.resizeHandler.Clear();
            this.currentDragColumn = null;
            this.columnMovingTo = null;
            this.columnMoving = false;
            this.Invalidate();
        }

        /// <summary>
        /// Expands a row unless a BeforeRowExpand handler cancels; AfterRowExpand only follows a
        /// real expansion. Null rows are ignored.
        /// </summary>
        public void ExpandRow(TreeListRow row)
        {
            if (row == null)
            {
                return;
            }

            RowExpandEventArgs e = new RowExpandEventArgs(this, row);
            this.OnBeforeRowExpand(e);
            if (!e.Cancel)
            {
                row.IsExpanded = true;
                this.OnAfterRowExpand(e);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Collapses a row unless a BeforeRowCollapse handler cancels; AfterRowCollapse only
        /// follows a real collapse.
        /// </summary>
        public void CollapseRow(TreeListRow row)
        {
            if (row == null)
            {
                return;
            }

            RowCollapseEventArgs e = new RowCollapseEventArgs(this, row);
            this.OnBeforeRowCollapse(e);
            if (!e.Cancel)
            {
                row.IsExpanded = false;
                this.OnAfterRowCollapse(e);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Computes the dragged column's new visible index from the target index and drop side,
        /// then shifts the columns in between by one. For example, dragging index 1 onto the left
        /// half of index 4 gives 3: indexes 2 and 3 become 1 and 2, so the column lands just before
        /// the target. Right-to-left swaps the meaning of the side.
        /// </summary>
        private int MoveColumn(int moveIdx)
        {
            bool down = this.currentDragColumn.VisibleIndex <= moveIdx;
            if (!this.rightToLeft)
            {
                if (down)
                {
                    if (this.columnMoveBefore)
                    {
                        moveIdx--;
                    }
                }
                else
                {
                    if (!this.columnMoveBefore)
                    {
                        moveIdx++;
                    }
                }
            }
            else
            {
                if (down)
                {
                    if (!this.columnMoveBefore)
                    {
                        moveIdx--;
                    }
                }
                else
                {
                    if (this.columnMoveBefore)
                    {
                        moveIdx++;
                    }
                }
            }

            foreach (TreeListColumn c in this.Columns)
            {
                if (down)
                {
                    // Moving right, columns after the dragged one up to the new index shift one
                    // place left; the dragged column itself is excluded by the range.
                    if (c.VisibleIndex >= this.currentDragColumn.VisibleIndex + 1
                        && c.VisibleIndex <= moveIdx)
                    {
                        c.VisibleIndex--;
                    }
                }
                else
                {
                    // Moving left, columns from the new index up to just before the dragged one
                    // shift one place right.
                    if (c.VisibleIndex >= moveIdx
                        && c.VisibleIndex < this.currentDragColumn.VisibleIndex)
                    {
                        c.VisibleIndex++;
                    }
                }
            }

            return moveIdx;
        }

        /// <summary>
        /// Clears every hover state so no row, cell, column or row header stays highlighted after
        /// the pointer leaves.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.HoveredRow = null;
            this.HoveredCell = null;
            this.HoveredColumn = null;
            this.HoveredRowHeader = null;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Closes the editor and filter because the content is about to scroll. After the handler
        /// scrolls, Update paints at once so visibleRows matches the new position, then OnMouseMove
        /// reruns hover handling for the still pointer.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (this.inEditMode)
            {
                this.HideEditor();
            }

            if (this.inFilterMode)
            {
                this.HideColumnFilter();
            }

            this.mouseInput.ApplyMouseWheel(e);

            this.Invalidate();
            this.Update();
            this.OnMouseMove(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            this.keyboardInput.OnKeyPress(e);
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Exposes the keyboard handler's key processing, for example to a host form;
        /// DoProcessCmdKey does the same but drops the result.
        /// </summary>
        public bool HandleProcessCmdKey(ref Message msg, Keys keyData)
        {
            return this.keyboardInput.ProcessCmdKey(ref msg, keyData);
        }

        public void DoProcessCmdKey(ref Message msg, Keys keyData)
        {
            this.keyboardInput.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Keys the keyboard handler consumes stop here; others go to the base processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (this.keyboardInput.ProcessCmdKey(ref msg, keyData))
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region rendering methods

        /// <summary>
        /// Paints the summary band and then each visible, ungrouped column that has painted bounds,
        /// using the column's X and width with the band's Y and height. Values come from the last
        /// ApplyColumnSummarizers.
        /// </summary>
        private void PaintSummaryRow(Graphics gc)
        {
            if (!this.showSummaryRow)
            {
                return;
            }

            this.Renderer.PaintSummaryRow(gc, this.renderContext.SummaryRow);
            foreach (TreeListColumn c in this.columns.SortedColumns)
            {
                Rectangle b = c.Bounds;
                if (!b.IsEmpty && !c.Grouped && c.Visible)
                {
                    List<SummarizerBase> lSummarizerBases = this.summarizers.GetSummarizers(c);
                    this.Renderer.PaintSummaryRowColumn(gc, c, lSummarizerBases, new Rectangle { Y = this.renderContext.SummaryRow.Y, Height = this.renderContext.SummaryRow.Height, X = b.X, Width = b.Width });
                }
            }
        }

        // Draw an indication of where the column will collapse to if you
        // drag column edge beyond it's min width
        private void PaintResizeColumnIndicator(Graphics g)
        {
            // Left-to-right, the line stops at the column's minimum width: with a left edge at 100
            // and MinWidth 30 it never goes left of 129. Right-to-left it follows the pointer.
            if (this.resizeHandler.CurrentResizeColumn == null)
            {
                return;
            }

            int xPos = this.mousePosition.X;
            if (!this.rightToLeft)
            {
                xPos = (this.mousePosition.X > this.resizeHandler.CurrentResizeColumn.Bounds.Left - 1 + this.resizeHandler.CurrentResizeColumn.MinWidth) ?
                        this.mousePosition.X : this.resizeHandler.CurrentResizeColumn.Bounds.Left - 1 + this.resizeHandler.CurrentResizeColumn.MinWidth;
            }

            this.Renderer.PaintColumnResizeIndicator(g, xPos, this.renderContext.Data.Top, this.renderContext.Data.Bottom);
        }

        /// <summary>
        /// The row resize line never goes above one pixel above the row's top edge.
        /// </summary>
        private void PaintResizeRowIndicator(Graphics g)
        {
            if (this.resizeHandler.CurrentResizeRow == null)
            {
                return;
            }

            int yPos = (this.mousePosition.Y > this.resizeHandler.CurrentResizeRow.Bounds.Top - 1) ?
                        this.mousePosition.Y : this.resizeHandler.CurrentResizeRow.Bounds.Top - 1;
            this.Renderer.PaintRowResizeIndicator(g, yPos, this.renderContext.Data.Left, this.renderContext.Data.Right);
        }

        /// <summary>
        /// Marks the layout dirty and closes the editor and filter popup, whose fixed positions
        /// would no longer match the resized grid.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            this.renderContext.Dirty = true;
            this.HideEditor();
            this.HideColumnFilter();
            base.OnResize(e);
            this.Invalidate();
        }

        /// <summary>
        /// Lays out the regions and paints background, group box, column headers, filter row, rows,
        /// corner header, dragged column, scrollbar gap, border, resize indicators, summary row and
        /// busy indicator, in that order. Any exception during painting is caught and discarded,
        /// leaving the rest of that frame unpainted.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // Layout is recomputed on every paint, so regions follow size and visibility
                // changes without a separate layout step.
                this.ComputeLayout();

                Graphics g = e.Graphics;
                Rectangle clip = e.ClipRectangle;

                // one large rectangle that contains all contents
                Rectangle totalGrid = this.renderContext.Data;

                // just the larger rectangle we are drawing the grid in (no scrollbars) - used for clipping
                Rectangle gridContent = this.renderContext.Data;

                if (this.renderContext.RowHeadersVisible)
                {
                    totalGrid = Rectangle.Union(totalGrid, this.renderContext.RowHeaders);
                    gridContent = Rectangle.Union(gridContent, this.renderContext.RowHeaders);
                }

                if (this.renderContext.ColumnHeadersVisible)
                {
                    totalGrid = Rectangle.Union(totalGrid, this.renderContext.ColumnHeaders);
                }

                if (this.ShowGroupBox)
                {
                    totalGrid = Rectangle.Union(totalGrid, this.renderContext.GroupBox);
                }

                // Grid content is skipped when the invalidated area does not touch it; the border
                // and overlays below are still painted.
                if (clip.IntersectsWith(totalGrid))
                {
                    using (Region saveRegion = g.Clip)
                    {
                        g.SetClip(totalGrid);

                        // ----- Paint Content Area -----
                        this.PaintBackground(g, clip, totalGrid);

                        // ----- Paint Group Box -----
                        this.PaintGroupBox(g, this.renderContext.GroupBox);

                        // ----- Paint Column Headers ------
                        if (this.renderContext.ColumnHeadersVisible)
                        {
                            this.PaintColumnHeaders(g, totalGrid);
                        }
                        else
                        {
                            // Without visible headers, column bounds are still computed because
                            // rows, hit testing and the editor need them;
                            // CalculateBoundsAndPaintColumn then skips drawing.
                            this.CalculateColumnWidthsProportional();
                            this.CalculateColumnBounds(g);
                        }

                        // Must run after column bounds and before rows are painted, since it can
                        // shrink the data height by the horizontal bar.
                        this.AdjustScrollBarsHoriz();

                        // ------ Paint Filter Row --------
                        this.PaintFilterRow(g);

                        // prevent scroll-bars to paint over lower line of column-headers
                        Rectangle data = gridContent;
                        // Starting the row clip one pixel lower keeps rows from covering the
                        // bottom line of the column headers.
                        data.Y = data.Y + 1;

                        g.SetClip(data);

                        // -------- Paint Rows -----------
                        this.PaintRows(g);
                        g.SetClip(totalGrid);

                        // ------- Paint Row Column Header -------
                        if (this.renderContext.ColumnHeadersVisible && this.renderContext.RowHeadersVisible)
                        {
                            this.Renderer.PaintRowColumnHeaderBackGround(g, this.renderContext.RowColumnHeader);
                            this.Renderer.PaintRowColumnHeader(g, this.renderContext.RowColumnHeader);
                        }

                        // if mouse is down, then we're going to be moving the column
                        if (this.columnMoving)
                        {
                            // The dragged header is drawn shifted by how far the pointer moved
                            // since the press: press at x 150, pointer at 190 and column left at
                            // 100 give a drawing at 140.
                            Rectangle moveRect = new Rectangle(
                                this.mousePosition.X - this.mousePressPoint.X + this.currentDragColumn.Bounds.Left,
                                this.mousePosition.Y - this.mousePressPoint.Y + this.currentDragColumn.Bounds.Top,
                                this.currentDragColumn.Width,
                                this.currentDragColumn.Bounds.Height);
                            this.Renderer.PaintMovingColumn(g, this.currentDragColumn, moveRect);
                        }

                        // The clip is restored before the scrollbar gap, since the gap lies
                        // outside the grid rectangle.
                        g.Clip = saveRegion;

                        // Fills in the gap between the bottom-right corners of the HScroll and VScroll
                        if (this.vertScrollBar.Visible && this.horizScrollBar.Visible)
                        {
                            // Paint background in the gap where the scrollbars don't reach to the bottom-right corner
                            Rectangle gap = new Rectangle(
                                this.ClientRectangle.Width - SCROLLBAR_SIZE - 1,
                                this.ClientRectangle.Bottom - SCROLLBAR_SIZE - 1,
                                SCROLLBAR_SIZE,
                                SCROLLBAR_SIZE);
                            this.Renderer.PaintScrollBarGap(g, gap);
                        }
                    }
                }

                // Paint the border
                Rectangle bounds = this.ClientRectangle;
                // Width and height are reduced by one so the border's right and bottom lines fall
                // inside the client area.
                --bounds.Width;
                --bounds.Height;
                if (this.ShowBorder)
                {
                    this.Renderer.PaintBorder(g, bounds);
                }

                // Indicators, summary row and busy overlay are painted after the border without
                // the grid clip, so they appear on top.
                this.PaintResizeColumnIndicator(g);
                this.PaintResizeRowIndicator(g);
                this.textHeight = (int)g.MeasureString("A", this.Font).Height;
                this.PaintSummaryRow(g);
                this.PaintBusyWait(g);
                // The Paint event is raised last, so user handlers draw over everything the grid
                // painted.
                base.OnPaint(e);
            }
            catch
            {
            }
        }

        // Determine whether the Summary row is showing and also whether header row is showing and also
        // whether the grid content area is larger than the PAINT area availalbe to manage scroll bar layout
        private void AdjustScrollBarsHoriz()
        {
            // Takes the horizontal bar height from the data area when visible columns are wider
            // than it, subtracting the vertical bar width first unless columns are proportional.
            // For example data 600 wide and 400 tall with 700 pixels of columns leaves 382 pixels
            // of height.
            if ((this.Columns.GetVisibleColumnsWidth() > this.renderContext.Data.Width - ((this.vertScrollBar.Visible && this.ColumnAdjustMode != ColumnAdjustMode.Proportional) ? this.vertScrollBar.Width : 0)))
            {
                this.renderContext.Data.Height -= this.horizScrollBar.Height;
            }

            if (this.showSummaryRow)
            {
                // The summary band is placed directly below the possibly reduced data area.
                this.renderContext.SummaryRow.Y = this.renderContext.Data.Bottom;
            }
        }

        #region unused

        private void PaintDemoBox(Graphics graphics)
        {
            using (Font size16 = new Font(this.Font.FontFamily, 12, FontStyle.Bold))
            {
                int x = (this.Width / 2) - 65;
                int y = (this.Height / 2) - 30;
                int boxWidth = 130;
                int boxHeight = 50;
                using (Pen redPen = new Pen(Color.Red, 3))
                {
                    graphics.FillRectangle(Brushes.White, x, y, boxWidth, boxHeight);
                    graphics.DrawRectangle(redPen, x, y, boxWidth, boxHeight);
                    graphics.DrawString("DEMO-Version", size16, Brushes.Red, x + 5, y + 15);
                }
            }
        }

        #endregion

        /// <summary>
        /// Called by ImageAnimator for each new frame of the busy image, so each frame triggers a
        /// repaint.
        /// </summary>
        private void OnFrameChanged(object o, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Starts animating the busy image and disables the control, so it takes no input while the
        /// indicator is shown.
        /// </summary>
        public void StartBusyWait()
        {
            this.paintingBusyWait = true;
            ImageAnimator.Animate(this.busyWaitImage, new EventHandler(this.OnFrameChanged));
            this.Enabled = false;
            this.Invalidate();
        }

        /// <summary>
        /// StopAnimate can remove the handler because delegates made from the same method and
        /// target compare equal; the control is re-enabled and focused again.
        /// </summary>
        public void StopBusyWait()
        {
            this.paintingBusyWait = false;
            ImageAnimator.StopAnimate(this.busyWaitImage, new EventHandler(this.OnFrameChanged));
            this.Enabled = true;
            this.Invalidate();
            this.Focus();
        }

        /// <summary>
        /// Painted last in OnPaint, so the indicator covers the grid content.
        /// </summary>
        private void PaintBusyWait(Graphics g)
        {
            if (!this.paintingBusyWait)
            {
                return;
            }

            this.Renderer.PaintBusyWaitIndicator(g);
        }

        private bool paintingBusyWait = false;

        #region databinding

        /// <summary>
        /// Replaces all columns with those built by the binding manager and raises
        /// BoundColumnsGenerated; does nothing when automatic generation is off. Summarizers are
        /// cleared because they are keyed by the column objects being discarded.
        /// </summary>
        internal void CreateDataBoundColumns()
        {
            if (!this.AutoGenerateBoundColumns)
            {
                return;
            }

            this.summarizers.Clear();
            this.Columns.Clear();

            if (this.dataBindingMgr != null)
            {
                TreeListColumn[] columns = this.dataBindingMgr.CreateBoundColumns();
                if (columns != null)
                {
                    foreach (TreeListColumn col in columns)
                    {
                        this.Columns.Add(col);
                    }
                }
            }

            this.OnBoundColumnsGenerated();
        }

        /// <summary>
        /// Only removes columns when they were generated automatically, so manually defined columns
        /// stay.
        /// </summary>
        internal void RemoveDataBoundColumns()
        {
            if (!this.AutoGenerateBoundColumns)
            {
                return;
            }

            this.Columns.Clear();
        }

        #endregion

        /// <summary>
        /// The last argument tells the renderer whether columns are grouped, so it can choose
        /// between the placeholder text and the chips.
        /// </summary>
        private void PaintGroupBox(Graphics g, Rectangle bounds)
        {
            if (!this.ShowGroupBox)
            {
                return;
            }

            this.Renderer.PaintGroupBox(g, bounds, this.Font, this.GroupBoxText, this.groupingColumns != null);
        }

        /// <summary>
        /// Checks only the row itself and its direct parent; deeper ancestors are not checked.
        /// </summary>
        private bool DisplayRow(TreeListRow row)
        {
            return row.Visible && (row.ParentRow == null || row.ParentRow.Visible);
        }

        /// <summary>
        /// Paints the filter row as a 22-pixel row at the top of its 27-pixel band, with a row
        /// header when shown, and records its bounds for hit testing. With the filter row hidden
        /// its bounds are emptied so old bounds can no longer be hit.
        /// </summary>
        private void PaintFilterRow(Graphics g)
        {
            if (this.ShowFilterRow)
            {
                Rectangle frontBounds = this.renderContext.FilterRow;

                g.SetClip(frontBounds);

                Rectangle filterRect = new Rectangle(frontBounds.X, frontBounds.Y, frontBounds.Width, DEFAULT_ROW_HEIGHT);

                this.filterRow.PositionY = 0;
                this.filterRow.Bounds = filterRect;
                this.filterRow.Paint(g, this.Font, this.textBrush, filterRect, this.rowHeadersWidth);
                if (this.ShowRowHeaders)
                {
                    Rectangle rowHeaderBounds;
                    rowHeaderBounds = new Rectangle();
                    rowHeaderBounds.X = this.renderContext.RowHeaders.X;
                    rowHeaderBounds.Width = this.RowHeadersWidth;
                    rowHeaderBounds.Height = filterRect.Height;
                    rowHeaderBounds.Y = filterRect.Y;

                    // The filter row's header has no resize zone, so it cannot be resized like
                    // data rows.
                    this.filterRow.ResizeBounds = Rectangle.Empty;

                    this.Renderer.PaintRowHeadersBackground(g, this.filterRow, rowHeaderBounds);
                    this.Renderer.PaintRowHeader(g, this.filterRow, rowHeaderBounds);
                }

                this.PaintFilterRowLine(g);
            }
            else
            {
                this.filterRow.Bounds = Rectangle.Empty;
            }
        }

        /// <summary>
        /// The line strip is drawn across the bottom of the filter band, starting one pixel left of
        /// it.
        /// </summary>
        private void PaintFilterRowLine(Graphics g)
        {
            Rectangle line = new Rectangle(this.renderContext.FilterRow.X - 1, this.renderContext.FilterRow.Bottom - DEFAULT_FILTERROW_LINEHEIGHT, this.renderContext.FilterRow.Width, DEFAULT_FILTERROW_LINEHEIGHT);
            this.renderer.PaintFilterRowLine(g, line);
        }

        /// <summary>
        /// Resets the per-pass counters and rebuilds visibleRows, then paints either groups or
        /// rows. Groups are painted when grouping columns exist, or when groups exist without
        /// grouping columns; otherwise rows are painted recursively. Scrollbars are adjusted
        /// afterward because only now is rowsHeight known.
        /// </summary>
        private void PaintRows(Graphics graphics)
        {
            this.index = 0;
            this.lastY = 0;
            this.altIndex = 0;
            this.firstRowIndex = -1;
            this.visibleRows = new List<TreeListRow>();
            this.textBrush.Color = this.ForeColor;
            this.rowsHeight = 0;

            if (this.groups.Count > 0 && this.groupingColumns == null)
            {
                this.visibleGroups = new List<TreeListGroup>();
                this.PaintRowsAndGroups(graphics, this.groups);
            }
            else if (this.rows != null)
            {
                if (this.groupingColumns == null)
                {
                    this.PaintRowsRecursive(graphics, this.rows);
                }
                else
                {
                    this.visibleGroups = new List<TreeListGroup>();
                    this.PaintRowsAndGroups(graphics, this.groups);
                }
            }

            // always need to check this because we don't know, which row is at the end
            this.AdjustScrollBars();

            this.OnRowsDisplayed();
        }

        #region grouping

        private static TreeListGroupCollection SuperFastAssignRowsToGroups(TreeListView treeListView, TreeListGroupCollection groups, IList<TreeListRow> rows, IList<TreeListColumn> groupCols)
        {
            return null;
        }

        /// <summary>
        /// Groups rows by the cell value of the first grouping column and recurses with the
        /// remaining columns for each group. Groups follow the order in which their values first
        /// appear. Rows with equal values land in one group, and null values form a group of their
        /// own. With row counts shown, rows valued A, B and A give the group values "A (2)" and "B
        /// (1)".
        /// </summary>
        internal IEnumerable<TreeListGroup> DoRowGrouping(TreeListGroup parentGroup, TreeListRow[] rows, IList<TreeListColumn> groupColumns, int groupLevel)
        {
            List<TreeListGroup> groups = (from r in rows
                                          group r by r.Cells[groupColumns[0].Index].Value
                                              into rowGroup
                                              select new TreeListGroup(this)
                                              {
                                                  // The key is the value turned into a string;
                                                  // RestoreExpanded matches groups by this key
                                                  // together with the level.
                                                  Key = Convert.ToString(rowGroup.Key),
                                                  Value = (this.ShowRowCountInGroupHeaders) ?
                                                                (rowGroup.Count() > 0) ?
                                                                  string.Format("{0} ({1})", rowGroup.Key, rowGroup.Count())
                                                                  : rowGroup.Key
                                                              : rowGroup.Key,
                                                  Level = groupLevel,
                                                  Column = groupColumns[0],
                                                  RowsArray = rowGroup.ToArray(),
                                                  ParentGroup = parentGroup,
                                              }).ToList();

            // Do any sub groups if we have more than one group
            if (groupColumns.Count > 1)
            {
                int cursorStartIndex = 1;
                List<TreeListColumn> remainingGroupColumns = new List<TreeListColumn>();
                for (int i = cursorStartIndex; i < groupColumns.Count; i++)
                {
                    remainingGroupColumns.Add(groupColumns[i]);
                }

                foreach (var group in groups)
                {
                    (DoRowGrouping(group, group.Rows.OfType<TreeListRow>().ToArray(), remainingGroupColumns.ToList(), groupLevel + 1)).ToList().ForEach(cgrp => group.Children.Add(cgrp));
                    // Only the deepest groups keep rows; parent groups hand theirs to their child
                    // groups and are left with children only.
                    group.Rows = null;
                }
            }

            return groups;
        }

        /// <summary>
        /// Builds the new groups from all top-level rows while holding a lock on Rows, copies
        /// expansion state from the old groups and fills the group collection, between
        /// BeforeGrouping and AfterGrouping. With no rows neither event is raised and the
        /// collection stays empty.
        /// </summary>
        internal void AssignRowsToGroups(TreeListGroupCollection existingGroups)
        {
            lock (this.Rows)
            {
                TreeListRow[] rowsToGroup = this.Rows.OfType<TreeListRow>().ToArray();
                if (rowsToGroup.Length == 0)
                {
                    return;
                }

                this.OnBeforeGrouping();

                Stopwatch watch = Stopwatch.StartNew();

                // Using a couple of LINQ statements allows for quite peformant grouping.
                IEnumerable<TreeListGroup> listGroups = this.DoRowGrouping(null, rowsToGroup, this.groupingColumns, 0);

                // If we have existing groups to base these on the new groups that grouping generates should
                // also copy the expanded state
                if (existingGroups != null && existingGroups.Count > 0)
                {
                    RestoreExpanded(existingGroups.OfType<TreeListGroup>(), listGroups);
                }

                // Reset the main groups collection
                groups.Clear();

                // Add the new groups back in
                listGroups.ToList().ForEach(g => groups.Add(g));

                watch.Stop();
                this.OnAfterGrouping();
            }
        }

        /// <summary>
        /// Copies IsExpanded and IsSelected from each old group to the new group with the same key
        /// and level, then repeats for their children. Old groups without a match are dropped, and
        /// new groups without one keep their defaults.
        /// </summary>
        private void RestoreExpanded(IEnumerable<TreeListGroup> fromGroup, IEnumerable<TreeListGroup> toGroup)
        {
            if (fromGroup == null || toGroup == null)
            {
                return;
            }

            foreach (TreeListGroup group in fromGroup)
            {
                // Find new group using Key AND Level
                TreeListGroup newGroup = toGroup.FirstOrDefault(g => g.Key == group.Key && g.Level == group.Level);
                if (newGroup != null)
                {
                    // Only change this setting if it's different
                    if (newGroup.IsExpanded != group.IsExpanded)
                    {
                        newGroup.IsExpanded = group.IsExpanded;
                    }

                    newGroup.IsSelected = group.IsSelected;

                    if (group.Children != null && group.Children.Count > 0 && newGroup.Children != null)
                    {
                        RestoreExpanded(group.Children.OfType<TreeListGroup>(), newGroup.Children.OfType<TreeListGroup>());
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Paints each group band and then its rows and child groups when expanded. Every group
        /// adds GroupHeight to rowsHeight and lastY even when off screen, so scrolling stays
        /// consistent. The indent is SCROLLBAR_SIZE * (level + 1), which gives 18 pixels for level
        /// 0 and 36 pixels for level 1.
        /// </summary>
        private void PaintRowsAndGroups(Graphics g, TreeListGroupCollection groups)
        {
            int maxVisibleY = this.renderContext.Data.Height + this.renderContext.Data.Y;
            foreach (TreeListGroup group in groups)
            {
                this.rowsHeight += this.groupHeight;

                group.Indent = (SCROLLBAR_SIZE) * (group.Level + 1);

                Rectangle groupBounds;
                groupBounds = new Rectangle();
                if (!this.rightToLeft)
                {
                    groupBounds.X = this.renderContext.Data.X + group.Indent - this.horizontalOffset;
                    groupBounds.Width = this.renderContext.Data.Width - groupBounds.X;
                }
                else
                {
                    groupBounds.X = 0;
                    groupBounds.Width = this.renderContext.Data.Width - group.Indent - this.horizontalOffset;
                }

                groupBounds.Height = this.groupHeight;
                // Bands sit one pixel below their layout position and move up by the vertical
                // scroll offset.
                groupBounds.Y += this.renderContext.Data.Y + this.lastY - this.verticalOffset + 1;

                group.Bounds = groupBounds;

                Rectangle groupExpansionBounds;
                groupExpansionBounds = new Rectangle();
                // The expand glyph is 16 by 9 pixels, one bar width left of the band in
                // left-to-right layout, and 5 pixels above the band's middle: for a 23-pixel band
                // with top t the glyph starts at t + 6.
                groupExpansionBounds.Width = 16;
                groupExpansionBounds.X = this.rightToLeft
                                            ? this.renderContext.Data.Width - group.Indent
                                            : groupBounds.X - SCROLLBAR_SIZE;
                groupExpansionBounds.Height = 9;
                groupExpansionBounds.Y += groupBounds.Y + groupBounds.Height / 2 - 5;

                group.ExpansionBounds = groupExpansionBounds;

                // Only bands overlapping the data area are drawn and recorded in visibleGroups,
                // which is what FindGroupByY searches.
                if (groupBounds.Y + groupBounds.Height > 0 && groupBounds.Y < maxVisibleY)
                {
                    this.Renderer.PaintGroup(g, group, group.Bounds);
                    this.Renderer.PaintGroupExpansionIndicator(g, group, groupExpansionBounds, group.IsExpanded);
                    this.visibleGroups.Add(group);
                }

                this.lastY += this.groupHeight;
                if (group.Rows != null && group.IsExpanded)
                {
                    this.PaintRowsRecursive(g, group.Rows);
                }

                if (group.IsExpanded)
                {
                    this.PaintRowsAndGroups(g, group.Children);
                }
            }
        }

        /// <summary>
        /// Extra height a row takes for details: 0 without details, the strip height minus 1 when
        /// collapsed, which equals ExpansionIndicatorHeight, and the full details height when
        /// expanded.
        /// </summary>
        private int GetRowDetailsHeight(TreeListRow row)
        {
            if (row.RowDetails == null)
            {
                return 0;
            }

            if (!row.RowDetails.IsExpanded)
            {
                return row.DetailsExpansionBounds.Height - 1;
            }

            return row.RowDetails.Height;
        }

        /// <summary>
        /// Full strip height used for hit testing, including the pixel that GetRowDetailsHeight
        /// leaves out.
        /// </summary>
        private int GetRowDetailsExpansionHeight(TreeListRow row)
        {
            return row.DetailsExpansionBounds.Height;
        }

        /// <summary>
        /// Walks rows depth-first, assigning SelectionIndex, linking displayed rows, adding their
        /// heights to rowsHeight and painting the ones that overlap the data area. BeforeRowDisplay
        /// is raised for every visited row, while AfterRowDisplay is raised only for painted ones.
        /// Children are visited only for displayed, expanded rows.
        /// </summary>
        private void PaintRowsRecursive(Graphics g, TreeListRowCollection rows)
        {
            int maxVisibleY = this.renderContext.Data.Height + this.renderContext.Data.Y;
            foreach (TreeListRow row in rows)
            {
                this.OnBeforeRowDisplay(row);
                bool visible = this.DisplayRow(row);

                row.SelectionIndex = this.index;
                this.index++;

                if (visible)
                {
                    if (this.firstRowIndex == -1)
                    {
                        this.firstRowIndex = row.SelectionIndex;
                    }

                    // The link chain runs only through displayed rows, so PreviousRow and NextRow
                    // skip hidden ones.
                    if (this.lastRow != null)
                    {
                        row.PreviousRow = this.lastRow;
                        this.lastRow.NextRow = row;
                    }

                    this.lastRow = row;

                    // lastRow carries over from the previous paint, so the first displayed row of
                    // this pass drops its link to a row from the last pass, and a link from a row
                    // back to the first row is cut as well.
                    if (row.SelectionIndex == this.firstRowIndex)
                    {
                        row.PreviousRow = null;
                    }

                    if (row.NextRow != null && row.NextRow.SelectionIndex == this.firstRowIndex)
                    {
                        row.NextRow = null;
                    }

                    if (visible)
                    {
                        // Off-screen rows still add their height, so rowsHeight covers all
                        // displayed rows and sizes the vertical range.
                        this.rowsHeight += row.Height + this.GetRowDetailsHeight(row);
                        this.altIndex = (this.altIndex + 1) % 2;

                        Color foreColor = row.ForeColor.IsEmpty ? this.ForeColor : row.ForeColor;
                        this.textBrush.Color = foreColor;
                        if (this.SelectionType == SelectionType.Row)
                        {
                            // Text Color for the Row - Selected else Normal
                            this.textBrush.Color = ((row.IsSelected) || (this.HotTracking && row == this.HoveredRow)) ? this.SelectionForeColor : foreColor;
                        }

                        Rectangle rowBounds;
                        rowBounds = new Rectangle();
                        rowBounds.X = this.renderContext.Data.X;
                        // Left-to-right rows in a group start at the group band's X, clamped at 0,
                        // so they line up under their group.
                        if (row.ParentGroup != null && !this.rightToLeft)
                        {
                            // indent the rows if the group has been indented - RTL the row fills the whole width
                            rowBounds.X = Math.Max(row.ParentGroup.Bounds.X, 0);
                        }

                        // The row width leaves room for the vertical bar, and right-to-left rows
                        // are moved right by the same amount.
                        rowBounds.Width = this.renderContext.Data.Width - this.renderContext.ScrollbarOffsetX;

                        if (this.rightToLeft)
                        {
                            rowBounds.X += this.renderContext.ScrollbarOffsetX;
                        }

                        if (row.ParentGroup != null)
                        {
                            rowBounds.Width = rowBounds.Width - Math.Max(row.ParentGroup.Bounds.X, 0);
                        }

                        rowBounds.Height = row.Height;
                        // Screen Y is the data top plus the layout Y minus the scroll offset: data
                        // top 60, layout Y 220 and offset 200 give 80.
                        rowBounds.Y += this.renderContext.Data.Y + this.lastY - this.verticalOffset;

                        row.PositionY = this.renderContext.Data.Y + this.lastY;
                        this.lastY += row.Height + this.GetRowDetailsHeight(row);

                        bool alternate = (this.altIndex == 0);

                        // A row is painted when any part of it or its details overlaps the data
                        // area; rows outside it keep their old Bounds.
                        if (rowBounds.Y + rowBounds.Height + this.GetRowDetailsHeight(row) > this.renderContext.Data.Top && rowBounds.Y < maxVisibleY)
                        {
                            row.PaintBackground(g, rowBounds, alternate, this.alternatingRowColorBrush);

                            if (this.GridLines == GridLines.Both || this.GridLines == GridLines.Horizontal)
                            {
                                row.PaintGridLines(g, rowBounds);
                            }

                            row.Bounds = rowBounds;

                            row.Paint(g, this.Font, this.textBrush, rowBounds, this.rowHeadersWidth);

                            if (this.showFocusRectangle)
                            {
                                row.PaintFocusRectangle(g, rowBounds);
                            }

                            // VisibleIndex is the row's position among rows painted in this pass.
                            this.visibleRows.Add(row);
                            row.VisibleIndex = this.visibleRows.Count - 1;

                            if (row.RowDetails != null)
                            {
                                this.OnRowDetailsPaint(row, g);
                            }

                            if (this.ShowRowHeaders)
                            {
                                Rectangle rowHeaderBounds;
                                rowHeaderBounds = new Rectangle();
                                rowHeaderBounds.X = this.renderContext.RowHeaders.X;
                                rowHeaderBounds.Width = this.RowHeadersWidth;
                                rowHeaderBounds.Height = rowBounds.Height + this.GetRowDetailsHeight(row);
                                rowHeaderBounds.Y = rowBounds.Y;

                                // The row resize zone spans from 3 pixels above to 6 pixels below
                                // the bottom edge of the row header.
                                row.ResizeBounds = Rectangle.FromLTRB(rowHeaderBounds.Left, rowHeaderBounds.Bottom - 3, rowHeaderBounds.Right, rowHeaderBounds.Bottom + 6);
                                this.Renderer.PaintRowHeadersBackground(g, row, rowHeaderBounds);
                                this.Renderer.PaintRowHeader(g, row, rowHeaderBounds);
                                this.PaintRowHeaderText(g, row, rowHeaderBounds);
                            }


                            this.OnAfterRowDisplay(row);
                        }
                    }

                    if (row.HasChildren && row.IsExpanded)
                    {
                        this.PaintRowsRecursive(g, row.Children);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the row's header text centred on one line, trimmed by character; it uses the text
        /// brush left by painting the row, so the header text shares the row's text colour.
        /// </summary>
        protected virtual void PaintRowHeaderText(Graphics g, TreeListRow row, Rectangle bounds)
        {
            if (string.IsNullOrEmpty(row.RowHeaderText))
            {
                return;
            }

            RectangleF textRectangle = RectangleF.FromLTRB(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);
            g.DrawString(row.RowHeaderText, this.Font, this.textBrush, textRectangle, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, Trimming = StringTrimming.Character, Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
        }

        private void PaintRowHeader(Graphics g, TreeListRow row, Rectangle bounds)
        {
            Pen borderPen = new Pen(Color.FromArgb(203, 199, 183));
            g.DrawLine(borderPen, bounds.X, bounds.Bottom, bounds.Width - 2, bounds.Bottom);
        }

        /// <summary>
        /// Paints the header background, adjusts proportional widths, then lays out and paints each
        /// header, and finally marks the layout as no longer dirty.
        /// </summary>
        private void PaintColumnHeaders(Graphics g, Rectangle data)
        {
            this.Renderer.PaintColumnHeaderBackGround(g, this.renderContext.ColumnHeaders);
            this.CalculateColumnWidthsProportional();
            this.CalculateColumnBounds(g);
            this.renderContext.Dirty = false;
        }

        /// <summary>
        /// Sets Bounds for grouped columns in the group box and then for each visible ungrouped
        /// column in SortedColumns order, painting headers when shown. Without fixed columns all
        /// headers shift by the horizontal offset. With fixed columns the fixed ones stay put and
        /// scrollable ones whose running width is not beyond the offset get empty bounds.
        /// </summary>
        private void CalculateColumnBounds(Graphics g)
        {
            int x = !this.rightToLeft ? this.renderContext.Data.X : this.renderContext.Data.Width;
            if (this.FixedColumnCount == 0)
            {
                if (!this.rightToLeft)
                {
                    x -= this.horizontalOffset;
                }
                else
                {
                    x += this.horizontalOffset;
                }
            }

            // render the group-columns first
            int groupOffset = 5;
            int visibileIndex = 0;
            int totalWidth = 0;

            // Grouped columns appear as 100-pixel chips in the group box, placed every 105 pixels
            // from x 5.
            if (this.groupingColumns != null && this.ShowGroupBox)
            {
                foreach (TreeListColumn col in this.groupingColumns)
                {
                    Rectangle r;
                    r = new Rectangle();
                    r.Width = 100;
                    r.X = groupOffset;
                    r.Y = this.renderContext.GroupBox.Y + 5;
                    r.Height = this.renderContext.ColumnHeaders.Height;
                    col.Bounds = r;
                    groupOffset += 105;

                    if (this.renderContext.ColumnHeadersVisible)
                    {
                        r = this.PaintColumnHeader(g, col, r);
                    }
                }
            }

            foreach (TreeListColumn col in this.Columns.SortedColumns)
            {
                if (col.Visible && !col.Grouped)
                {
                    if (visibileIndex < this.fixedColumnCount)
                    {
                        x = this.CalculateBoundsAndPaintColumn(g, x, col);
                    }
                    else
                    {
                        // Scrolling with fixed columns removes whole columns: with scrollable
                        // widths 100 and 80 and offset 150, the first is hidden because 150 is not
                        // below 100, and the second is drawn right after the fixed ones since 150
                        // is below 180.
                        if (this.fixedColumnCount > 0)
                        {
                            totalWidth += col.Width;
                            if (this.horizontalOffset < totalWidth)
                            {
                                x = this.CalculateBoundsAndPaintColumn(g, x, col);
                            }
                            else
                            {
                                col.Bounds = Rectangle.Empty;
                            }
                        }
                        else
                        {
                            x = this.CalculateBoundsAndPaintColumn(g, x, col);
                        }
                    }

                    visibileIndex++;
                }
            }
        }

        /// <summary>
        /// Assigns a column its header-band bounds at xPos and returns the next position:
        /// left-to-right it moves right after the column, right-to-left it steps left by the width
        /// first.
        /// </summary>
        private int CalculateBoundsAndPaintColumn(Graphics g, int xPos, TreeListColumn column)
        {
            Rectangle rectColumn;
            rectColumn = new Rectangle();
            if (this.rightToLeft)
            {
                xPos -= column.Width;
            }

            rectColumn.Width = column.Width;
            rectColumn.X = xPos;
            rectColumn.Y = this.renderContext.ColumnHeaders.Y;
            rectColumn.Height = this.renderContext.ColumnHeaders.Height;
            column.Bounds = rectColumn;
            if (!this.rightToLeft)
            {
                xPos += column.Width;
            }

            if (this.renderContext.ColumnHeadersVisible)
            {
                this.PaintColumnHeader(g, column, rectColumn);
            }

            return xPos;
        }

        /// <summary>
        /// Paints one header, adding the move marker when it is the drag target, the sort glyph
        /// when it is the sort column and the filter glyph when its filter has a UI. Filter bounds
        /// are set to a 16-pixel square 19 pixels from the right edge, or emptied so a press cannot
        /// open a filter.
        /// </summary>
        private Rectangle PaintColumnHeader(Graphics g, TreeListColumn column, Rectangle rectColumn)
        {
            bool isDragging = column == this.currentDragColumn;
            this.Renderer.PaintColumnHeader(g, column, rectColumn, isDragging);

            if (column == this.columnMovingTo)
            {
                this.Renderer.PaintColumnMoveInidcator(g, this.columnMoveBefore, this.columnMovingTo);
            }

            if (column == this.SortColumn)
            {
                this.Renderer.PaintColumnSortIndicator(g, column, rectColumn);
            }

            if (column.HasColumnFilter && column.Filter.HasUI)
            {
                column.FilterBounds = new Rectangle(rectColumn.Right - 19, rectColumn.Top + 3, 16, 16);
                this.Renderer.PaintColumnFilterIndicator(g, column, rectColumn);
            }
            else
            {
                column.FilterBounds = Rectangle.Empty;
            }

            return rectColumn;
        }

        /// <summary>
        /// Spreads the free width evenly over the resizable columns; only in proportional mode
        /// without fixed columns. The width left without the scrollbar, minus visible non-resizable
        /// columns, less the resizable ones' total, is divided and rounded down. For example 600 -
        /// 100 = 500, resizable 150 + 150 = 300, so each gains 100. A later pass then finds a share
        /// of 0.
        /// </summary>
        internal void CalculateColumnWidthsProportional()
        {
            if (this.columnAdjustMode != ColumnAdjustMode.Proportional || this.FixedColumnCount != 0)
            {
                return;
            }

            int width = this.renderContext.GetWidthWithoutScrollbar();

            int fixedWidth = 0;
            int numFlexColumns = 0;
            for (int i = 0; i < this.Columns.Count; i++)
            {
                TreeListColumn col = this.Columns[i];
                if (col.Visible && col.AllowResize && !col.Grouped)
                {
                    numFlexColumns++;
                    fixedWidth += col.Width;
                }
                else if (col.Visible && !col.AllowResize)
                {
                    width -= col.Width;
                }
            }

            int share = 0;
            if (numFlexColumns > 0)
            {
                share = (int)Math.Floor((double)(width - fixedWidth) / numFlexColumns);
            }

            foreach (TreeListColumn col in this.Columns)
            {
                if (col.Visible && col.AllowResize)
                {
                    col.SetWidth(col.Width + share);
                }
            }
        }

        /// <summary>
        /// Fills the grid area with the content colour at the chosen alpha; derived controls can
        /// override it to paint their own background.
        /// </summary>
        protected virtual void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds)
        {
            using (SolidBrush contentBrush = new SolidBrush(Color.FromArgb(this.alphaBackColor, this.backColor)))
            {
                graphics.FillRectangle(contentBrush, gridBounds);
            }
        }

        /// <summary>
        /// Cuts the client area into regions from the top down: a 1-pixel border inset, group box,
        /// column headers clamped to the space left, filter band, row headers on the left or right,
        /// the corner cell taken from the header band, and room for the summary row; what remains
        /// is the data area. For a 500 by 300 client with headers of 23 and row headers of 22 and
        /// nothing else, data becomes (23, 24, 476, 275).
        /// </summary>
        internal void ComputeLayout()
        {
            bool rightToLeft = (this.RightToLeft == RightToLeft.Yes);

            RenderContext info = new RenderContext(this.renderContext);
            info.Inside = this.ClientRectangle;

            Rectangle r = info.Inside;
            int borderWidth = 1; // Rendering doesn't look right if we don't remove the 1 pixel is always has. Maybe a bug in .NET?
            r.Inflate(-borderWidth, -borderWidth);
            // A control smaller than its border would produce negative sizes, so the inner
            // rectangle is clamped to zero.
            if (r.Height < 0)
            {
                r.Height = 0;
            }

            if (r.Width < 0)
            {
                r.Width = 0;
            }

            Rectangle remaining = r;
            if (this.ShowGroupBox)
            {
                Rectangle groupBox = remaining;
                groupBox.Height = this.GroupBoxHeight;
                remaining.Y += groupBox.Height;
                remaining.Height -= groupBox.Height;
                info.GroupBox = groupBox;
            }
            else
            {
                info.GroupBox = Rectangle.Empty;
            }

            if (this.renderContext.ColumnHeadersVisible)
            {
                Rectangle columnHeaders = remaining;
                columnHeaders.Height = Math.Min(this.columnHeadersHeight, columnHeaders.Height);
                remaining.Y += columnHeaders.Height;
                remaining.Height -= columnHeaders.Height;
                info.ColumnHeaders = columnHeaders;
            }
            else
            {
                info.ColumnHeaders = Rectangle.Empty;
            }

            if (this.ShowFilterRow)
            {
                info.FilterRow = new Rectangle(
                    0, info.ColumnHeaders.Bottom, remaining.Width + 1,
                    DEFAULT_FILTERROW_HEIGHT);

                remaining.Y += this.renderContext.FilterRow.Height - 1;
                remaining.Height -= this.renderContext.FilterRow.Height;
            }
            else
            {
                info.FilterRow = Rectangle.Empty;
            }

            if (this.renderContext.RowHeadersVisible)
            {
                Rectangle rowHeaders = remaining;
                rowHeaders.Width = Math.Min(this.rowHeadersWidth, rowHeaders.Width);
                if (!rightToLeft)
                {
                    remaining.X += rowHeaders.Width;
                }
                else
                {
                    // Right-to-left, the row headers move to the right end of the remaining area
                    // instead of pushing the data area right.
                    rowHeaders.X = remaining.Right - rowHeaders.Width;
                }

                remaining.Width -= rowHeaders.Width;
                info.RowHeaders = rowHeaders;

                if (this.renderContext.ColumnHeadersVisible)
                {
                    Rectangle columnHeaders = info.ColumnHeaders;
                    Rectangle rowColumnHeader = columnHeaders;
                    rowColumnHeader.Width = Math.Min(this.rowHeadersWidth, rowColumnHeader.Width);
                    columnHeaders.Width -= rowColumnHeader.Width;
                    if (!rightToLeft)
                    {
                        columnHeaders.X += rowColumnHeader.Width;
                    }
                    else
                    {
                        rowColumnHeader.X = rowHeaders.X;
                    }

                    info.ColumnHeaders = columnHeaders;
                    info.RowColumnHeader = rowColumnHeader;
                }
                else
                {
                    info.RowColumnHeader = Rectangle.Empty;
                }
            }
            else
            {
                info.RowHeaders = Rectangle.Empty;
                info.RowColumnHeader = Rectangle.Empty;
            }

            if (this.showSummaryRow)
            {
                // Only width and height of the summary band are set here; AdjustScrollBarsHoriz
                // sets its Y during painting.
                info.SummaryRow.Width = this.ClientRectangle.Width;
                info.SummaryRow.Height = this.summaryRowHeight;
                remaining.Height -= this.summaryRowHeight;
            }

            // The content rectangle
            info.Data = remaining;

            // Keep the info that defines the layout regions
            // For use by paint and mouse events
            info.Inside = r;

            // The new layout replaces the old one only at the end, so readers in between still see
            // the previous regions.
            this.renderContext = info;
        }

        #endregion

        #region layout saving / restoring

        /// <summary>
        /// Writes an XML document holding the assembly version, each column's index, visible index,
        /// width, visibility, grouping, sort direction and group level in collection order, the
        /// sort column index (-1 for none), the adjust mode and header visibility and sizes.
        /// Returns the text.
        /// </summary>
        public string SaveSettings()
        {
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string columnSortIndex = this.SortColumn == null ? "-1" : this.SortColumn.Index.ToString();
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter settingsWriter = new XmlTextWriter(stringWriter);
            settingsWriter.Formatting = Formatting.Indented;
            settingsWriter.WriteStartElement("CgGridSettings");
            settingsWriter.WriteAttributeString("AssemblyVersion", version);

            // internal settings
            settingsWriter.WriteStartElement("Columns");
            settingsWriter.WriteAttributeString("Count", this.Columns.Count.ToString());
            settingsWriter.WriteAttributeString("SortColumnIndex", columnSortIndex);
            settingsWriter.WriteAttributeString("ColumnAdjustMode", this.ColumnAdjustMode.ToString());
            foreach (TreeListColumn column in this.Columns) // don't use sorted columns here
            {
                settingsWriter.WriteStartElement("Column");
                settingsWriter.WriteAttributeString("Index", column.Index.ToString());
                settingsWriter.WriteAttributeString("VisibleIndex", column.VisibleIndex.ToString());
                settingsWriter.WriteAttributeString("Width", column.Width.ToString());
                settingsWriter.WriteAttributeString("Visible", column.Visible.ToString());
                settingsWriter.WriteAttributeString("Grouped", column.Grouped.ToString());
                settingsWriter.WriteAttributeString("SortDirection", column.SortDirection.ToString());
                settingsWriter.WriteAttributeString("GroupLevel", column.GroupLevel.ToString());
                settingsWriter.WriteEndElement();
            }

            settingsWriter.WriteEndElement();

            // global grid properties
            settingsWriter.WriteStartElement("GlobalSettings");
            settingsWriter.WriteAttributeString("ShowColumnHeaders", this.ShowColumnHeaders.ToString());
            settingsWriter.WriteAttributeString("ShowRowHeaders", this.ShowRowHeaders.ToString());
            settingsWriter.WriteAttributeString("ShowGroupBox", this.ShowGroupBox.ToString());
            settingsWriter.WriteAttributeString("ColumnHeadersHeight", this.ColumnHeadersHeight.ToString());
            settingsWriter.WriteAttributeString("RowHeadersWidth", this.RowHeadersWidth.ToString());
            settingsWriter.WriteEndElement();

            settingsWriter.WriteEndElement();
            settingsWriter.Flush();
            settingsWriter.Close();

            return stringWriter.ToString();
        }

        /// <summary>
        /// Restores a layout written by SaveSettings onto existing columns, matched by index, then
        /// regroups. It throws when more columns were saved than exist; fewer saved columns are
        /// accepted and the rest are left unchanged.
        /// </summary>
        public void LoadSettings(string xmlSettings)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the XML are not loaded.
            doc.XmlResolver = null;
            doc.LoadXml(xmlSettings);

            XmlNode columnsNode = doc.SelectSingleNode("//CgGridSettings/Columns");
            if (Convert.ToInt32(columnsNode.Attributes["Count"].Value) > this.Columns.Count)
            {
                throw new ArgumentException("There are more columns persisted than available");
            }


            int sortColumnIndex = Convert.ToInt32(columnsNode.Attributes["SortColumnIndex"].Value);
            if (sortColumnIndex != -1)
            {
                // Assigning SortColumn sorts immediately, before widths and directions from the
                // file are applied.
                this.SortColumn = this.Columns[sortColumnIndex];
            }

            // Set on the field, so no repaint happens for it here.
            this.columnAdjustMode = (ColumnAdjustMode)Enum.Parse(typeof(ColumnAdjustMode), columnsNode.Attributes["ColumnAdjustMode"].Value);
            List<TreeListColumn> groupedColumns = new List<TreeListColumn>();
            foreach (XmlNode columnNode in columnsNode.ChildNodes)
            {
                int index = Convert.ToInt32(columnNode.Attributes["Index"].Value);
                TreeListColumn targetColumn = this.Columns[index];

                // set width (it's always there)
                targetColumn.SetWidth(Convert.ToInt32(columnNode.Attributes["Width"].Value));

                // order is important for visible index
                targetColumn.Grouped = Convert.ToBoolean(columnNode.Attributes["Grouped"].Value);
                // Visibility is restored before the visible index, and hidden columns get visible
                // index -1.
                targetColumn.SetVisible(Convert.ToBoolean(columnNode.Attributes["Visible"].Value));
                targetColumn.VisibleIndex = targetColumn.Visible ? Convert.ToInt32(columnNode.Attributes["VisibleIndex"].Value) : -1;

                if (!targetColumn.Grouped && targetColumn == this.SortColumn)
                {
                    targetColumn.SortDirection = (SortOrder)Enum.Parse(typeof(SortOrder), columnNode.Attributes["SortDirection"].Value);
                }
                else
                {
                    targetColumn.SortDirection = SortOrder.None;
                }

                if (targetColumn.Grouped)
                {
                    // GroupLevel is read only when present, so older files without it keep the
                    // column's current level.
                    if (columnNode.Attributes["GroupLevel"] != null)
                    {
                        targetColumn.GroupLevel = Convert.ToInt32(columnNode.Attributes["GroupLevel"].Value);
                    }

                    groupedColumns.Add(targetColumn);
                }
            }

            this.Columns.UpdateColumnCache();

            XmlNode globalNode = doc.SelectSingleNode("//CgGridSettings/GlobalSettings");
            // These are written to fields directly and trigger no repaint; the regrouping below
            // ends with Refresh.
            this.showColumnHeaders = Convert.ToBoolean(globalNode.Attributes["ShowColumnHeaders"].Value);
            this.showRowHeaders = Convert.ToBoolean(globalNode.Attributes["ShowRowHeaders"].Value);
            this.showGroupByBox = Convert.ToBoolean(globalNode.Attributes["ShowGroupBox"].Value);
            this.rowHeadersWidth = Convert.ToInt32(globalNode.Attributes["RowHeadersWidth"].Value);
            this.columnHeadersHeight = Convert.ToInt32(globalNode.Attributes["ColumnHeadersHeight"].Value);

            if (groupedColumns.Count == 0)
            {
                this.GroupByColumns(null);
            }
            else
            {
                // Grouped columns are regrouped in ascending GroupLevel order; GroupByColumns
                // throws in tree mode or while row headers are shown.
                this.GroupByColumns(groupedColumns.OrderBy(gc => gc.GroupLevel).ToList());
            }
        }

        #endregion

        internal RenderContext GetRenderContext()
        {
            return this.renderContext;
        }

        /// <summary>
        /// Returns the height needed for headers, group box, summary row and visible top-level
        /// rows, capped at limit. With 23 pixels of headers and 22-pixel rows and a limit of 300,
        /// the 13th row brings the total to 309, so 300 is returned.
        /// </summary>
        internal int GetHeightOrLimit(int limit)
        {
            int height = this.GetRenderContext().ColumnHeaders.Height + this.GetRenderContext().GroupBox.Height + this.GetRenderContext().SummaryRow.Height;
            foreach (TreeListRow row in this.Rows)
            {
                if (row.Visible)
                {
                    height += row.Height;
                }

                if (height >= limit)
                {
                    return limit;
                }
            }

            return height;
        }

        /// <summary>
        /// Clears the selection and selects each top-level row holding a cell whose value is the
        /// same object as obj; comparison is by reference, so an equal but separate value does not
        /// match. The break leaves only the cell loop and scanning continues with the next row.
        /// </summary>
        internal void SelectByObject(object obj)
        {
            if (obj == null)
            {
                return;
            }

            this.SelectedElements.ClearAndRemoveSelection();
            this.ActiveElement = null;

            foreach (TreeListRow row in this.Rows)
            {
                foreach (TreeListCell cell in row.Cells)
                {
                    if (cell.Value == obj)
                    {
                        SelectionUtil.ApplySingleRowSelect(this, row);
                        break;
                    }
                }
            }
        }

        #region Public convenience methods

        /// <summary>
        /// Returns the first column whose DataPropertyName matches, ignoring case, or null.
        /// </summary>
        public TreeListColumn GetColumnByFieldName(string fieldName)
        {
            for (int i = 0; i < this.Columns.Count; i++)
            {
                if (this.Columns[i].DataPropertyName.Equals(fieldName, StringComparison.OrdinalIgnoreCase))
                {
                    return this.Columns[i];
                }
            }
            return null;
        }

        #region Invalidate content

        /// <summary>
        /// Re-reads every top-level row from its bound object, then repaints.
        /// </summary>
        public void RefreshFromDatasource()
        {
            this.RefreshFromDatasource(this.CollectionToRows(Rows));
        }

        public void RefreshSelectedRowsFromDatasource()
        {
            // Only selected rows are refreshed; selected cells are skipped by CollectionToRows.
            this.RefreshFromDatasource(this.CollectionToRows(SelectedElements));
        }

        /// <summary>
        /// Null or empty lists cause no refresh and no repaint.
        /// </summary>
        public void RefreshFromDatasource(IList<TreeListRow> rows)
        {
            if (rows != null && rows.Count > 0)
            {
                foreach (TreeListRow row in rows)
                {
                    this.UpdateRowFromDatasource(row);
                }

                Refresh();
            }
        }

        /// <summary>
        /// Each object is looked up and refreshed, and the grid repaints once after all of them.
        /// </summary>
        public void RefreshFromDatasource(IEnumerable<object> updatedObjects)
        {
            foreach (var updatedObject in updatedObjects)
            {
                this.UpdateRowFromDatasource(updatedObject);
            }

            Refresh();
        }

        /// <summary>
        /// Keeps only the row entries of the collection, in order.
        /// </summary>
        private IList<TreeListRow> CollectionToRows(ICollection collection)
        {
            List<TreeListRow> rowList = new List<TreeListRow>();
            foreach (object child in collection)
            {
                if (child is TreeListRow)
                {
                    rowList.Add(child as TreeListRow);
                }
            }

            return rowList;
        }

        /// <summary>
        /// For each column, copies the bound object's property with the column's DataPropertyName,
        /// matched case-sensitively by reflection, into the cell named after the column. Columns
        /// without a matching property keep their values, and rows without a bound object are left
        /// alone.
        /// </summary>
        private void UpdateRowFromDatasource(TreeListRow row)
        {
            var boundObject = row.GetBoundObject<object>();

            if (boundObject != null)
            {
                foreach (TreeListColumn col in this.Columns)
                {
                    PropertyInfo p = boundObject.GetType().GetProperty(col.DataPropertyName);
                    if (p != null)
                    {
                        row.Cells[col.Name].Value = p.GetValue(boundObject, null);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first top-level row whose bound object equals the given one, using Equals so
        /// overrides apply, and refreshes only that row.
        /// </summary>
        private void UpdateRowFromDatasource(object updatedObject)
        {
            foreach(TreeListRow row in this.Rows)
            {
                if(row.GetBoundObject<object>().Equals(updatedObject))
                {
                    UpdateRowFromDatasource(row);

                    return;
                }
            }
        }

        public void RefreshRowFromDatasource(TreeListRow row)
        {
            UpdateRowFromDatasource(row);
            Refresh();
        }

        public void RefreshRowFromDatasource(object updatedObject)
        {
            UpdateRowFromDatasource(updatedObject);
            Refresh();
        }

        public void RefreshActiveRowFromDatasource()
        {
            if (this.ActiveRow != null)
            {
                this.RefreshRowFromDatasource(this.ActiveRow);
            }
        }
        #endregion

        /// <summary>
        /// Visible columns sorted by VisibleIndex.
        /// </summary>
        public List<TreeListColumn> GetVisibleColumns()
        {
            return this.Columns.ToArray().Where<TreeListColumn>(c => c.Visible).OrderBy<TreeListColumn, int>(c => c.VisibleIndex).ToList();
        }

        /// <summary>
        /// Renumbers visible columns 0, 1, 2 in their current order, closing gaps such as 0, 2, 5.
        /// </summary>
        public void ResetVisibleIndexes()
        {
            List<TreeListColumn> visibleColumns = this.GetVisibleColumns();

            for (int i = 0; i < visibleColumns.Count; i++)
            {
                visibleColumns[i].VisibleIndex = i;
            }
        }

        // Output a table of the grid's current data as CSV for pasting into Excel
        public void ExportToCSV(string outputFile)
        {
            // start output file
            using (var file = new StreamWriter(outputFile))
            {
                // output headers
                List<TreeListColumn> visibleColumns = this.GetVisibleColumns();

                // Each header is wrapped in quotes and joined to the previous ones by a comma.
                string textLine = string.Empty;

                for (var c = 0; c < visibleColumns.Count; ++c)
                {
                    textLine += ((string.IsNullOrEmpty(textLine) ? string.Empty : ",") + "\"" + visibleColumns[c].Text + "\"");
                }

                file.WriteLine(textLine);

                // output a blank line after the headers
                file.WriteLine(string.Empty);

                // output data
                foreach (TreeListRow row in this.Rows)
                {
                    textLine = string.Empty;

                    for (var c = 0; c < visibleColumns.Count; ++c)
                    {
                        // Values go through Convert.ToString, so a null cell value is written as
                        // an empty quoted field.
                        textLine += ((string.IsNullOrEmpty(textLine) ? string.Empty : ",") + "\"" + Convert.ToString(row.Cells[visibleColumns[c].Index].Value) + "\"");
                    }

                    file.WriteLine(textLine);
                }
            }
        }

        #endregion

        #region Metro style providers

        /// <summary>
        /// Applies the same edit permission to every column.
        /// </summary>
        public void SetAllColumnsEditMode(bool allowEdit)
        {
            foreach (TreeListColumn column in this.Columns)
            {
                column.AllowEdit = allowEdit;
            }
        }

        /// <summary>
        /// Changes only the first column whose DataPropertyName matches, ignoring case.
        /// </summary>
        public void SetColumnEditMode(string boundPropertyName, bool allowEdit)
        {
            foreach (TreeListColumn column in this.Columns)
            {
                if(column.DataPropertyName.Equals(boundPropertyName, StringComparison.OrdinalIgnoreCase))
                {
                    column.AllowEdit = allowEdit;

                    return;
                }
            }
        }
        #endregion

        /// <summary>
        /// Passes every notified message to the base handler except those whose Msg is 0x14; this
        /// override only runs because the constructor enables EnableNotifyMessage.
        /// </summary>
        protected override void OnNotifyMessage(Message m)
        {
            if (m.Msg != 0x14)
            {
                base.OnNotifyMessage(m);
            }
        }
    }
}
