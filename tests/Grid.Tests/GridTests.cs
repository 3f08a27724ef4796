namespace Grid.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using SYSALIN.Controls.Grid;
    using SYSALIN.Controls.Grid.Cells;
    using SYSALIN.Controls.Grid.Data;
    using SYSALIN.Controls.Grid.Export;
    using SYSALIN.Controls.Grid.Filter;
    using SYSALIN.Controls.Grid.Summary;
    using Xunit;

    public class GridTests
    {
        private static readonly XNamespace Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        /// <summary>A grid as GridLog sets it up: no tree mode, row headers shown; columns Name, Type, Size, Time.</summary>
        private static TreeListView CreateGrid()
        {
            TreeListView grid = new TreeListView { TreeMode = false, ShowRowHeaders = true };
            grid.Columns.Add(new TreeListColumn { Name = "Name", Text = "Name" });
            grid.Columns.Add(new TreeListColumn { Name = "Type", Text = "Type" });
            grid.Columns.Add(new TreeListColumn { Name = "Size", Text = "Size" });
            grid.Columns.Add(new TreeListColumn { Name = "Time", Text = "Time" });
            AddRow(grid, "b.txt", "Text", 20, new DateTime(2024, 5, 1, 14, 30, 0));
            AddRow(grid, "a.png", "Image", 5, new DateTime(2024, 5, 2, 9, 0, 0));
            AddRow(grid, "c.txt", "Text", null, new DateTime(2024, 5, 3, 9, 0, 0));
            AddRow(grid, "d.bin", null, 300, new DateTime(2024, 5, 4, 9, 0, 0));
            return grid;
        }

        private static void AddRow(TreeListView grid, string name, string type, object size, DateTime time)
        {
            TreeListRow row = new TreeListRow(grid);
            row.Cells.Add(new TreeListCell(name));
            row.Cells.Add(new TreeListCell(type));
            row.Cells.Add(new TreeListCell(size));
            row.Cells.Add(new DateTimeCell(time, "yyyy-MM-dd HH:mm"));
            grid.Rows.Add(row);
        }

        private static string[] Names(IEnumerable<TreeListRow> rows)
        {
            return rows.Select(r => (string)r.Cells[0].Value).ToArray();
        }

        [Fact]
        public void SortColumnOrdersRowsByValueAndDirection()
        {
            TreeListView grid = CreateGrid();
            TreeListColumn size = grid.Columns[2];
            size.SortDirection = SortOrder.Ascending;

            grid.SortColumn = size;
            Assert.Equal(new[] { "c.txt", "a.png", "b.txt", "d.bin" }, Names(grid.Rows));

            size.ToggleSortDirection();
            grid.SortColumn = size;
            Assert.Equal(new[] { "d.bin", "b.txt", "a.png", "c.txt" }, Names(grid.Rows));
        }

        [Fact]
        public void GroupingCountsRowsPerValueAndAcceptsEmptyCells()
        {
            TreeListView grid = CreateGrid();
            grid.ShowRowHeaders = false;
            grid.ShowRowCountInGroupHeaders = true;

            grid.GroupByColumns(new List<TreeListColumn> { grid.Columns[1] });

            Assert.True(grid.IsGrouped);
            Assert.Equal(new[] { "Text", "Image", string.Empty }, grid.Groups.Select(g => g.Key).ToArray());
            Assert.Equal(new[] { 2, 1, 1 }, grid.Groups.Select(g => g.RowCount).ToArray());
            Assert.Equal("Text (2)", grid.Groups[0].Value);
            Assert.Equal(new[] { "b.txt", "c.txt" }, Names(grid.Groups[0].Rows));
        }

        [Fact]
        public void SavedLayoutIsRestoredWhileRowHeadersAreShown()
        {
            TreeListView grid = CreateGrid();
            grid.Columns[0].Width = 150;
            grid.Columns[2].Visible = false;
            grid.Columns[3].SortDirection = SortOrder.Descending;
            grid.SortColumn = grid.Columns[3];
            string layout = grid.SaveSettings();

            TreeListView restored = CreateGrid();
            restored.LoadSettings(layout);

            Assert.Equal(150, restored.Columns[0].Width);
            Assert.False(restored.Columns[2].Visible);
            Assert.Same(restored.Columns[3], restored.SortColumn);
            Assert.Equal(SortOrder.Descending, restored.Columns[3].SortDirection);
            Assert.Equal(new[] { "Name", "Type", "Time", "Size" }, restored.Columns.SortedColumns.Select(c => c.Name).ToArray());
            Assert.False(restored.IsGrouped);
        }

        [Fact]
        public void ColumnFilterHidesOtherValuesAndTheCountFollows()
        {
            TreeListView grid = CreateGrid();
            TreeListColumn type = grid.Columns[1];
            CountSummarizer count = new CountSummarizer();
            grid.AddSummarizer(grid.Columns[0], count);
            type.Filter = new ColumnFilter(grid) { SelectedValues = new HashSet<string> { "Text" } };

            grid.ApplyColumnFilters(grid.Rows);
            grid.ApplyColumnSummarizers();

            Assert.Equal(new[] { "b.txt", "c.txt" }, Names(grid.Rows.Where(r => r.Visible)));
            Assert.Equal("2", count.GetText());
        }

        [Fact]
        public void GlobalSearchBoxKeepsRowsWithAMatchingCell()
        {
            TreeListView grid = CreateGrid();
            GlobalTextFilterControl search = new GlobalTextFilterControl { TreeList = grid };

            search.GetTextBox().Text = "PNG";

            Assert.Equal(new[] { "a.png" }, Names(grid.Rows.Where(r => r.Visible)));
            search.GetTextBox().Text = string.Empty;
            Assert.Equal(4, grid.Rows.Count(r => r.Visible));
        }

        [Fact]
        public void ExportWritesHeadersGroupsAndTypedCellsOfShownRows()
        {
            TreeListView grid = CreateGrid();
            grid.ShowRowHeaders = false;
            grid.GroupByColumns(new List<TreeListColumn> { grid.Columns[1] });
            grid.Columns[0].Filter = new ColumnFilter(grid) { FilterText = "txt" };
            grid.ApplyColumnFilters(grid.Rows);
            string file = Path.Combine(Path.GetTempPath(), "grid-export-" + Guid.NewGuid().ToString("N") + ".xls");
            try
            {
                new XLExport { CreateGroups = true, ShowColumnHeaders = true }.ExportFile(grid, file, "Events.xls");

                XDocument doc = XDocument.Load(file);
                Assert.Equal("Events.xls", (string)doc.Descendants(Ss + "Worksheet").Single().Attribute(Ss + "Name"));
                string[][] rows = doc.Descendants(Ss + "Row")
                    .Select(r => r.Elements(Ss + "Cell").Select(c => (string)c.Element(Ss + "Data") ?? string.Empty).ToArray())
                    .ToArray();
                Assert.Equal(new[] { "Name", "Size", "Time" }, rows[0]);
                Assert.Equal(new[] { "Type: Text" }, rows[1]);
                Assert.Equal(new[] { "b.txt", "20", "2024-05-01T14:30:00.000" }, rows[2]);
                Assert.Equal(new[] { "c.txt", string.Empty, "2024-05-03T09:00:00.000" }, rows[3]);
                Assert.Equal(new[] { "Type: Image" }, rows[4]);
                Assert.Equal(new[] { "Type: " }, rows[5]);
                Assert.Equal(6, rows.Length);
                XElement size = doc.Descendants(Ss + "Data").First(d => d.Value == "20");
                Assert.Equal("Number", (string)size.Attribute(Ss + "Type"));

                // The CSV export writes an empty cell as an empty quoted value.
                grid.ExportToCSV(file);
                Assert.StartsWith("\"c.txt\",\"Text\",\"\",", File.ReadAllLines(file)[4]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RemovingSelectedRowsInCellSelectionRemovesTheRowsOfTheSelectedCells()
        {
            TreeListView grid = CreateGrid();
            grid.SelectionType = SelectionType.Cell;
            SelectionUtil.SelectElement(grid.Rows[0].Cells[0], true, false);
            SelectionUtil.SelectElement(grid.Rows[0].Cells[1], true, false);
            SelectionUtil.SelectElement(grid.Rows[2].Cells[3], true, false);

            grid.RemoveSelectedRows();

            Assert.Equal(new[] { "a.png", "d.bin" }, Names(grid.Rows));
        }

        private sealed class CountSummarizer : SummarizerBase
        {
            public override void Calculate()
            {
                this.SetValue(this.GetCount());
            }

            public override string GetText()
            {
                return this.GetValue().ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
