namespace SYSALIN.Controls.Grid.Editor
{
    using System;
    using System.Windows.Forms;
    using SYSALIN.Controls.Grid.Data;
    using SYSALIN.Controls.Grid.Filter;

    /// <summary>A cell editor: a control the view places over the cell (TreeListColumn.Editor).</summary>
    public interface ITreeListEditor
    {
        TreeListCell Cell { get; }

        /// <summary>The edited value; set to the cell value before BeginEdit.</summary>
        object Data { get; set; }

        void Initialize(EditorController controller);

        void BeginEdit();

        /// <summary>Writes Data to the cell (for the filter row: to the column filter).</summary>
        void ApplyEdit();

        void CancelEdit();
    }

    /// <summary>Ties an open editor to its view, cell and host.</summary>
    public class EditorController
    {
        public EditorController(TreeListView treeListView, TreeListCell cell, EditorHost host)
        {
            this.TreeListView = treeListView;
            this.Cell = cell;
            this.Host = host;
        }

        public TreeListView TreeListView { get; private set; }

        public TreeListCell Cell { get; private set; }

        public EditorHost Host { get; private set; }
    }

    /// <summary>The panel over the edited cell that holds the editor control.</summary>
    public class EditorHost : Panel
    {
        private ITreeListEditor editor;

        public ITreeListEditor Editor
        {
            get { return this.editor; }
            set
            {
                this.Controls.Clear();
                this.editor = value;
                Control control = value as Control;
                if (control != null)
                {
                    control.Dock = DockStyle.Fill;
                    this.Controls.Add(control);
                }
            }
        }
    }

    /// <summary>
    /// The default editor: a text box. The text is converted back to the type of the old value
    /// when it can be; a text that does not convert leaves the value as it was.
    /// </summary>
    public class TextBoxEditor : TextBox, ITreeListEditor
    {
        private EditorController controller;

        public TextBoxEditor()
        {
            this.BorderStyle = BorderStyle.None;
        }

        public TreeListCell Cell
        {
            get { return this.controller == null ? null : this.controller.Cell; }
        }

        public object Data
        {
            get { return this.Text; }
            set { this.Text = value == null ? string.Empty : value.ToString(); }
        }

        public void Initialize(EditorController controller)
        {
            this.controller = controller;
            this.KeyDown += (s, e) => controller.TreeListView.OnEditorKeyDown(s, e);
            this.KeyUp += (s, e) => controller.TreeListView.OnEditorKeyUp(s, e);
        }

        public void BeginEdit()
        {
            this.SelectAll();
        }

        public void ApplyEdit()
        {
            TreeListCell cell = this.Cell;
            if (cell == null)
            {
                return;
            }

            if (cell.ParentRow is TreeListFilterRow)
            {
                TreeListColumn column = cell.ParentColumn;
                if (column != null && column.Filter != null)
                {
                    column.Filter.FilterText = this.Text;
                    FilterBase.ReapplyFilters(this.controller.TreeListView);
                }

                return;
            }

            object oldValue = cell.Value;
            if (oldValue == null || oldValue is string)
            {
                cell.Value = this.Text;
                return;
            }

            try
            {
                cell.Value = Convert.ChangeType(this.Text, oldValue.GetType());
            }
            catch (FormatException)
            {
            }
            catch (InvalidCastException)
            {
            }
            catch (OverflowException)
            {
            }
        }

        public void CancelEdit()
        {
            if (this.controller != null)
            {
                this.controller.TreeListView.HideEditor();
            }
        }
    }
}
