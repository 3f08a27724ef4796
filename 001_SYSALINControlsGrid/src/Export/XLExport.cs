namespace SYSALIN.Controls.Grid.Export
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using SYSALIN.Controls.Grid.Data;

    /// <summary>
    /// Exports the grid as it is shown (visible columns in screen order, rows that no filter hides,
    /// in their sorted order) to an Excel workbook in the XML Spreadsheet 2003 format, which Excel
    /// and LibreOffice open also under an .xls name. Numbers, dates and booleans keep their type.
    /// </summary>
    public class XLExport
    {
        private const string Ns = "urn:schemas-microsoft-com:office:spreadsheet";

        /// <summary>Writes a header line per group (when the grid is grouped) before its rows.</summary>
        public bool CreateGroups { get; set; }

        /// <summary>Writes the column texts as the first line.</summary>
        public bool ShowColumnHeaders { get; set; }

        /// <summary>Opens the file with the program the system associates with it.</summary>
        public bool OpenAfterExport { get; set; }

        /// <summary>False when OpenAfterExport was set but the system could not open the file.</summary>
        public bool Opened { get; private set; }

        /// <summary>Writes the workbook; title names its worksheet.</summary>
        public void ExportFile(TreeListView treeListView, string fileName, string title)
        {
            bool groups = this.CreateGroups && treeListView.IsGrouped && treeListView.Groups.Count > 0;
            List<TreeListColumn> columns = treeListView.GetVisibleColumns().Where(c => !(groups && c.Grouped)).ToList();
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter w = XmlWriter.Create(fileName, settings))
            {
                w.WriteStartDocument();
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement(string.Empty, "Workbook", Ns);
                w.WriteAttributeString("xmlns", "ss", null, Ns);
                WriteStyles(w);
                w.WriteStartElement(string.Empty, "Worksheet", Ns);
                w.WriteAttributeString("Name", Ns, GetSheetName(title));
                w.WriteStartElement(string.Empty, "Table", Ns);
                foreach (TreeListColumn column in columns)
                {
                    w.WriteStartElement(string.Empty, "Column", Ns);
                    w.WriteAttributeString("Width", Ns, (column.Width * 0.75).ToString(CultureInfo.InvariantCulture));
                    w.WriteEndElement();
                }

                if (this.ShowColumnHeaders)
                {
                    w.WriteStartElement(string.Empty, "Row", Ns);
                    foreach (TreeListColumn column in columns)
                    {
                        WriteCell(w, "String", column.Text ?? string.Empty, "header");
                    }

                    w.WriteEndElement();
                }

                if (groups)
                {
                    this.WriteGroups(w, treeListView.Groups, columns);
                }
                else
                {
                    WriteRows(w, treeListView.Rows, columns);
                }

                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            }

            if (this.OpenAfterExport)
            {
                this.Opened = OpenFile(fileName);
            }
        }

        private void WriteGroups(XmlWriter w, TreeListGroupCollection groups, List<TreeListColumn> columns)
        {
            foreach (TreeListGroup group in groups)
            {
                w.WriteStartElement(string.Empty, "Row", Ns);
                WriteCell(w, "String", new string(' ', group.Level * 2) + group.Caption, "group");
                w.WriteEndElement();
                if (group.Rows != null)
                {
                    WriteRows(w, group.Rows, columns);
                }

                this.WriteGroups(w, group.Children, columns);
            }
        }

        private static void WriteRows(XmlWriter w, TreeListRowCollection rows, List<TreeListColumn> columns)
        {
            foreach (TreeListRow row in rows)
            {
                if (!row.Visible)
                {
                    continue;
                }

                w.WriteStartElement(string.Empty, "Row", Ns);
                foreach (TreeListColumn column in columns)
                {
                    TreeListCell cell = row.GetCell(column.Index);
                    object value = cell == null ? null : cell.Value;
                    if (value == null)
                    {
                        w.WriteStartElement(string.Empty, "Cell", Ns);
                        w.WriteEndElement();
                    }
                    else if (value is DateTime)
                    {
                        WriteCell(w, "DateTime", ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture), "date");
                    }
                    else if (value is bool)
                    {
                        WriteCell(w, "Boolean", (bool)value ? "1" : "0", null);
                    }
                    else if (CellValueComparer.IsNumber(value))
                    {
                        WriteCell(w, "Number", Convert.ToString(value, CultureInfo.InvariantCulture), null);
                    }
                    else
                    {
                        WriteCell(w, "String", cell.GetText(), null);
                    }
                }

                w.WriteEndElement();
                if (row.HasChildren && row.IsExpanded)
                {
                    WriteRows(w, row.Children, columns);
                }
            }
        }

        private static void WriteCell(XmlWriter w, string type, string text, string style)
        {
            w.WriteStartElement(string.Empty, "Cell", Ns);
            if (style != null)
            {
                w.WriteAttributeString("StyleID", Ns, style);
            }

            w.WriteStartElement(string.Empty, "Data", Ns);
            w.WriteAttributeString("Type", Ns, type);
            w.WriteString(text);
            w.WriteEndElement();
            w.WriteEndElement();
        }

        private static void WriteStyles(XmlWriter w)
        {
            w.WriteStartElement(string.Empty, "Styles", Ns);
            WriteStyle(w, "header", "Font", "Bold", "1");
            WriteStyle(w, "group", "Font", "Bold", "1");
            WriteStyle(w, "date", "NumberFormat", "Format", "yyyy\\-mm\\-dd\\ hh:mm:ss");
            w.WriteEndElement();
        }

        private static void WriteStyle(XmlWriter w, string id, string element, string attribute, string value)
        {
            w.WriteStartElement(string.Empty, "Style", Ns);
            w.WriteAttributeString("ID", Ns, id);
            w.WriteStartElement(string.Empty, element, Ns);
            w.WriteAttributeString(attribute, Ns, value);
            w.WriteEndElement();
            w.WriteEndElement();
        }

        /// <summary>Excel allows 31 characters and none of : \ / ? * [ ] in a sheet name.</summary>
        private static string GetSheetName(string title)
        {
            string name = new string((title ?? string.Empty).Where(c => ":\\/?*[]".IndexOf(c) < 0).ToArray());
            if (name.Length == 0)
            {
                name = "Sheet1";
            }

            return name.Length > 31 ? name.Substring(0, 31) : name;
        }

        private static bool OpenFile(string fileName)
        {
            try
            {
                using (Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true }))
                {
                }

                return true;
            }
            catch (Win32Exception)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
        }
    }
}
