namespace SYSALIN.Controls.Grid
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using SYSALIN.Controls.Grid.Data;

    /// <summary>The list of a grid's columns with a check box each: unchecking hides the column.</summary>
    public class ColumnChooserControl : UserControl
    {
        private readonly CheckedListBox listBox = new CheckedListBox();
        private TreeListView treeListView;

        public ColumnChooserControl()
        {
            this.listBox.Dock = DockStyle.Fill;
            this.listBox.CheckOnClick = true;
            this.listBox.IntegralHeight = false;
            this.listBox.ItemCheck += this.ListBox_ItemCheck;
            this.Controls.Add(this.listBox);
        }

        public TreeListView TreeListView
        {
            get { return this.treeListView; }
            set
            {
                this.treeListView = value;
                this.listBox.Items.Clear();
                if (value == null)
                {
                    return;
                }

                foreach (TreeListColumn column in value.Columns.OrderBy(c => c.Index))
                {
                    this.listBox.Items.Add(column, column.Visible);
                }
            }
        }

        private void ListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            TreeListColumn column = (TreeListColumn)this.listBox.Items[e.Index];
            bool visible = e.NewValue == CheckState.Checked;
            if (visible && column.VisibleIndex < 0)
            {
                column.VisibleIndex = this.treeListView.Columns.Max(c => c.VisibleIndex) + 1;
            }

            column.Visible = visible;
            this.treeListView.Columns.UpdateColumnCache();
            this.treeListView.Invalidate();
        }
    }

    /// <summary>Dialog around a ColumnChooserControl with a Close button.</summary>
    public class ColumnChooserForm : Form
    {
        private readonly Button buttonClose = new Button();

        public ColumnChooserForm()
        {
            this.ClientSize = new Size(240, 300);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.buttonClose.Text = "Close";
            this.buttonClose.Dock = DockStyle.Bottom;
            this.buttonClose.DialogResult = DialogResult.OK;
            this.Controls.Add(this.buttonClose);
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
        }

        public void SetColumnChooser(ColumnChooserControl chooser, TreeListView treeListView)
        {
            chooser.Dock = DockStyle.Fill;
            chooser.TreeListView = treeListView;
            this.Controls.Add(chooser);
            chooser.BringToFront();
        }
    }
}
