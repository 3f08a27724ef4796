namespace GridExample
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using SYSALIN.Controls.Grid;
    using SYSALIN.Controls.Grid.Cells;
    using SYSALIN.Controls.Grid.Columns;
    using SYSALIN.Controls.Grid.Data;
    using SYSALIN.Controls.Grid.Export;
    using SYSALIN.Controls.Grid.Filter;
    using SYSALIN.Controls.Grid.Render;
    using SYSALIN.Controls.Grid.Summary;

    /// <summary>
    /// A window with a TreeListView of sample files. Click a header to sort, drag a header into
    /// the grey box to group, click a funnel to filter a column, type in the search box to filter
    /// all columns, right-click a row to export to Excel, right-click a header to choose columns.
    /// </summary>
    public class MainForm : Form
    {
        private static readonly string[] Types = { "Document", "Image", "Music", "Video", "Archive" };
        private static readonly string[] Extensions = { ".docx", ".png", ".mp3", ".mp4", ".zip" };
        private static readonly string[] Folders = { @"C:\Data\Projects", @"C:\Data\Photos", @"D:\Backup", @"C:\Users\Public" };

        public MainForm()
        {
            this.Text = "SYSALIN grid example";
            this.ClientSize = new Size(900, 560);

            this.Grid = new TreeListView { Dock = DockStyle.Fill, TreeMode = false, ShowRowHeaders = false, ShowGroupBox = true };
            this.Grid.Renderer = new VistaTreeListRenderer();
            this.Grid.SelectionType = SelectionType.Row;
            this.Grid.GridLines = GridLines.Both;
            this.Grid.ShowRowCountInGroupHeaders = true;
            this.Grid.ShowSummaryRow = true;
            this.Grid.SummaryRowHeight = 22;
            this.Grid.ParentForm = this;

            TreeListColumn name = new TreeListColumn { Name = "Name", Text = "Name", Width = 200 };
            TreeListColumn type = new TreeListColumn { Name = "Type", Text = "Type", Width = 120 };
            TreeListColumn size = new TreeListColumn { Name = "Size", Text = "Size (KB)", Width = 100, AlignCellHorizontal = StringAlignment.Far, FormatString = "N0" };
            TreeListColumn modified = new TreeListDateTimeColumn { Name = "Modified", Text = "Modified", Width = 160 };
            TreeListColumn folder = new TreeListColumn { Name = "Folder", Text = "Folder", Width = 200 };
            foreach (TreeListColumn column in new[] { name, type, size, modified, folder })
            {
                this.Grid.Columns.Add(column);
            }

            type.Filter = new ColumnFilter(this.Grid);
            folder.Filter = new ColumnFilter(this.Grid);
            size.Filter = new ColumnFilter(this.Grid);
            this.Grid.AddSummarizer(name, new CountSummarizer());
            this.Grid.AddSummarizer(size, new SumSummarizer());
            FillRows(this.Grid, 120);
            this.Grid.ApplyColumnSummarizers();

            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("Export to Excel...").Click += (s, e) => this.Export();
            menu.Items.Add("Expand all groups").Click += (s, e) => ExpandGroups(this.Grid.Groups, true);
            menu.Items.Add("Collapse all groups").Click += (s, e) => ExpandGroups(this.Grid.Groups, false);
            this.Grid.RowContextMenu = menu;

            GlobalTextFilterControl search = new GlobalTextFilterControl { Dock = DockStyle.Top, TreeList = this.Grid };
            search.GetTextBox().EmptyText = "Search all columns";
            Label hint = new Label
            {
                Dock = DockStyle.Bottom,
                Height = 20,
                Text = "Click a header to sort, drag it into the grey box to group, click a funnel to filter, right-click a row to export."
            };
            this.Controls.Add(this.Grid);
            this.Controls.Add(search);
            this.Controls.Add(hint);
            name.SortDirection = SortOrder.Ascending;
            this.Grid.SortColumn = name;
        }

        public TreeListView Grid { get; private set; }

        /// <summary>Adds count sample rows (the same rows on every start).</summary>
        public static void FillRows(TreeListView grid, int count)
        {
            Random random = new Random(7);
            DateTime start = new DateTime(2024, 1, 1, 8, 0, 0);
            for (int i = 0; i < count; i++)
            {
                int kind = random.Next(Types.Length);
                TreeListRow row = new TreeListRow(grid);
                row.Cells.Add(new TreeListCell("File" + (i + 1).ToString("000") + Extensions[kind]));
                row.Cells.Add(new TreeListCell(Types[kind]));
                row.Cells.Add(new TreeListCell(random.Next(1, 50000)));
                row.Cells.Add(new DateTimeCell(start.AddHours(random.Next(0, 24 * 365)), "yyyy-MM-dd HH:mm"));
                row.Cells.Add(new TreeListCell(Folders[random.Next(Folders.Length)]));
                grid.Rows.Add(row);
            }
        }

        private static void ExpandGroups(TreeListGroupCollection groups, bool expand)
        {
            foreach (TreeListGroup group in groups)
            {
                group.IsExpanded = expand;
                ExpandGroups(group.Children, expand);
            }
        }

        private void Export()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { DefaultExt = "xls", Filter = "Excel files (*.xls)|*.xls", FileName = "files.xls" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                XLExport exporter = new XLExport { CreateGroups = true, ShowColumnHeaders = true, OpenAfterExport = true };
                this.Grid.ResetVisibleIndexes();
                exporter.ExportFile(this.Grid, dialog.FileName, "Files");
                if (!exporter.Opened)
                {
                    MessageBox.Show(this, "Exported to " + dialog.FileName + " (no program here opens it).", this.Text);
                }
            }
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }

    /// <summary>Number of rows.</summary>
    public class CountSummarizer : SummarizerBase
    {
        public override void Calculate()
        {
            this.SetValue(this.GetCount());
        }

        public override string GetText()
        {
            return "Count: " + this.GetValue();
        }
    }

    /// <summary>Sum of the column's numbers.</summary>
    public class SumSummarizer : SummarizerBase
    {
        public override void Calculate()
        {
            this.SetValue(this.GetSum());
        }

        public override string GetText()
        {
            return "Sum: " + this.GetValue().ToString("N0");
        }
    }
}
