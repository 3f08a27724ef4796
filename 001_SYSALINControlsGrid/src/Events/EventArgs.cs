namespace SYSALIN.Controls.Grid.Events
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using SYSALIN.Controls.Grid.Data;
    using SYSALIN.Controls.Grid.Editor;
    using SYSALIN.Controls.Grid.Filter;

    public class GroupEventArgs : EventArgs
    {
        public GroupEventArgs(TreeListGroup group)
        {
            this.Group = group;
        }

        public TreeListGroup Group { get; private set; }
    }

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(TreeListRow row)
        {
            this.Row = row;
        }

        public TreeListRow Row { get; private set; }
    }

    public class RowExpandEventArgs : RowEventArgs
    {
        public RowExpandEventArgs(TreeListView treeListView, TreeListRow row)
            : base(row)
        {
            this.TreeListView = treeListView;
        }

        public TreeListView TreeListView { get; private set; }

        public bool Cancel { get; set; }
    }

    public class RowCollapseEventArgs : RowEventArgs
    {
        public RowCollapseEventArgs(TreeListView treeListView, TreeListRow row)
            : base(row)
        {
            this.TreeListView = treeListView;
        }

        public TreeListView TreeListView { get; private set; }

        public bool Cancel { get; set; }
    }

    public class RowCancelEventArgs : RowEventArgs
    {
        public RowCancelEventArgs(TreeListRow row)
            : base(row)
        {
        }

        public bool Cancel { get; set; }
    }

    /// <summary>A cell value change: a handler may Cancel it or set Error to keep the editor open.</summary>
    public class CellCancelEventArgs : EventArgs
    {
        public CellCancelEventArgs(TreeListCell cell, object newValue)
        {
            this.Cell = cell;
            this.NewValue = newValue;
        }

        public TreeListCell Cell { get; private set; }

        public object NewValue { get; set; }

        public bool Cancel { get; set; }

        public string Error { get; set; }
    }

    public class EditorEventArgs : EventArgs
    {
        public EditorEventArgs(EditorController controller)
        {
            this.Controller = controller;
        }

        public EditorController Controller { get; private set; }
    }

    public class TreeListElementEventArgs : EventArgs
    {
        public TreeListElementEventArgs(TreeListView treeListView)
        {
            this.TreeListView = treeListView;
        }

        public TreeListElementEventArgs(TreeListView treeListView, TreeListElement element)
            : this(treeListView)
        {
            this.RelatedElement = element;
        }

        public TreeListView TreeListView { get; private set; }

        public TreeListElement RelatedElement { get; set; }
    }

    public class TreeListElementCancelEventArgs : TreeListElementEventArgs
    {
        public TreeListElementCancelEventArgs(TreeListView treeListView, TreeListElement element)
            : base(treeListView, element)
        {
        }

        public bool Cancel { get; set; }
    }

    public class ColumnFilterEventArgs : EventArgs
    {
        public ColumnFilterEventArgs(IFilterControl filterControl, TreeListColumn column)
        {
            this.FilterControl = filterControl;
            this.Column = column;
        }

        public IFilterControl FilterControl { get; private set; }

        public TreeListColumn Column { get; private set; }
    }

    public class TreeListBindingCompleteEventArgs : EventArgs
    {
        public TreeListBindingCompleteEventArgs(ListChangedType listChangedType)
        {
            this.ListChangedType = listChangedType;
        }

        public ListChangedType ListChangedType { get; private set; }
    }

    public class RowDetailsEventArgs : RowEventArgs
    {
        public RowDetailsEventArgs(TreeListRow row, Graphics graphics, Rectangle bounds)
            : base(row)
        {
            this.Graphics = graphics;
            this.Bounds = bounds;
        }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }
    }

    public delegate void ColumnFilterInitializedEventHandler(object sender, ColumnFilterEventArgs e);

    public delegate void RowDataBoundEventHandler(object sender, RowEventArgs e);

    public delegate void DataBindingCompleteEventHandler(object sender, TreeListBindingCompleteEventArgs e);

    public delegate void BeforeRowDisplayEventHandler(object sender, RowEventArgs e);

    public delegate void RowDetailsPaintEventHandler(object sender, RowDetailsEventArgs e);

    public delegate void AfterRowDisplayEventHandler(object sender, RowEventArgs e);

    public delegate void BeforeRowExpandEventHandler(object sender, RowExpandEventArgs e);

    public delegate void AfterRowExpandEventHandler(object sender, RowEventArgs e);

    public delegate void BeforeRowCollapseEventHandler(object sender, RowCollapseEventArgs e);

    public delegate void BeforeRowAddEventHandler(object sender, RowCancelEventArgs e);

    public delegate void BeforeRowRemoveEventHandler(object sender, RowCancelEventArgs e);

    public delegate void BeforeCellValueChangeEventHandler(object sender, CellCancelEventArgs e);

    public delegate void AfterCellValueChangeEventHandler(object sender, CellCancelEventArgs e);

    public delegate void EditorInitializedEventHandler(object sender, EditorEventArgs e);

    public delegate void BeforeSelectionChangeEventHandler(object sender, TreeListElementCancelEventArgs e);

    public delegate void AfterSelectionChangeEventHandler(object sender, TreeListElementEventArgs e);

    public delegate void DoubleClickEventHandler(object sender, TreeListElementEventArgs e);

    public delegate void ClickEventHandler(object sender, TreeListElementEventArgs e);

    public delegate void ElementEventHandler(object sender, TreeListElementEventArgs e);
}
