namespace SYSALIN.Controls.Grid.Data
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Binds a view to a data source through the form's BindingContext: one column per item
    /// property (when AutoGenerateBoundColumns) and one row per item, refilled when the list changes.
    /// </summary>
    public class TreeListDataBindingManager
    {
        private readonly TreeListView treeListView;

        public TreeListDataBindingManager(TreeListView treeListView)
        {
            this.treeListView = treeListView;
            this.DataMember = string.Empty;
        }

        public object DataSource { get; private set; }

        public string DataMember { get; private set; }

        public CurrencyManager CurrencyManager { get; private set; }

        public void ApplyDataBinding(object dataSource, string dataMember)
        {
            if (this.CurrencyManager != null)
            {
                this.CurrencyManager.ListChanged -= this.CurrencyManager_ListChanged;
                this.CurrencyManager = null;
            }

            this.DataSource = dataSource;
            this.DataMember = dataMember ?? string.Empty;
            if (dataSource == null)
            {
                this.treeListView.RemoveDataBoundColumns();
                this.treeListView.Rows.Clear();
                this.treeListView.Invalidate();
                return;
            }

            // Without a BindingContext (control not on a form yet) binding waits for
            // OnBindingContextChanged, which applies it again.
            if (this.treeListView.BindingContext == null)
            {
                return;
            }

            this.CurrencyManager = this.treeListView.BindingContext[dataSource, this.DataMember] as CurrencyManager;
            if (this.CurrencyManager == null)
            {
                return;
            }

            this.CurrencyManager.ListChanged += this.CurrencyManager_ListChanged;
            this.treeListView.CreateDataBoundColumns();
            this.FillRows();
        }

        /// <summary>One column per property of the bound items.</summary>
        public TreeListColumn[] CreateBoundColumns()
        {
            if (this.CurrencyManager == null)
            {
                return null;
            }

            List<TreeListColumn> columns = new List<TreeListColumn>();
            foreach (PropertyDescriptor property in this.CurrencyManager.GetItemProperties())
            {
                columns.Add(new TreeListColumn { Name = property.Name, Text = property.DisplayName, DataPropertyName = property.Name });
            }

            return columns.ToArray();
        }

        private void FillRows()
        {
            this.treeListView.Rows.Clear();
            PropertyDescriptorCollection properties = this.CurrencyManager.GetItemProperties();
            for (int i = 0; i < this.CurrencyManager.List.Count; i++)
            {
                object item = this.CurrencyManager.List[i];
                TreeListRow row = this.treeListView.CreateRow();
                row.BoundIndex = i;
                foreach (TreeListColumn column in this.treeListView.Columns)
                {
                    TreeListCell cell = column.CreateTreeListCell();
                    PropertyDescriptor property = string.IsNullOrEmpty(column.DataPropertyName) ? null : properties.Find(column.DataPropertyName, true);
                    cell.Value = property == null || item == null ? null : property.GetValue(item);
                    row.Cells.Add(cell);
                }

                this.treeListView.Rows.Add(row);
                this.treeListView.OnRowDataBound(item, row);
            }

            this.treeListView.Invalidate();
        }

        private void CurrencyManager_ListChanged(object sender, ListChangedEventArgs e)
        {
            this.FillRows();
            this.treeListView.OnDataBindingComplete(e.ListChangedType);
        }
    }
}
