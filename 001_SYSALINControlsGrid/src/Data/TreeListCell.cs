namespace SYSALIN.Controls.Grid.Data
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// One value of a row. The cell belongs to the column at the same position in the view's
    /// Columns as the cell has in its row's Cells.
    /// </summary>
    public class TreeListCell : TreeListElement
    {
        private object value;

        public TreeListCell()
        {
        }

        public TreeListCell(object value)
        {
            this.value = value;
        }

        public virtual object Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>Fills the cell when not Color.Empty.</summary>
        public Color BackColor { get; set; }

        /// <summary>Screen bounds from the last paint.</summary>
        public Rectangle Bounds { get; set; }

        public TreeListRow ParentRow { get; internal set; }

        /// <summary>Position in the row's Cells, kept by TreeListCellCollection.</summary>
        internal int Index { get; set; }

        public TreeListColumn ParentColumn
        {
            get
            {
                TreeListView view = this.TreeListView;
                if (view == null || this.Index < 0 || this.Index >= view.Columns.Count)
                {
                    return null;
                }

                return view.Columns[this.Index];
            }
        }

        public TreeListView TreeListView
        {
            get { return this.ParentRow == null ? null : this.ParentRow.TreeListView; }
        }

        /// <summary>The shown text: the value formatted with the column's FormatString.</summary>
        public virtual string GetText()
        {
            if (this.Value == null)
            {
                return string.Empty;
            }

            TreeListColumn column = this.ParentColumn;
            IFormattable formattable = this.Value as IFormattable;
            if (column != null && !string.IsNullOrEmpty(column.FormatString) && formattable != null)
            {
                return formattable.ToString(column.FormatString, null);
            }

            return this.Value.ToString();
        }

        /// <summary>Width the cell needs to show its whole text, used by auto-fit.</summary>
        public virtual int GetFullWidth()
        {
            TreeListView view = this.TreeListView;
            Font font = view != null ? view.Font : Control.DefaultFont;
            return TextRenderer.MeasureText(this.GetText(), font).Width + 10;
        }

        /// <summary>Paints value and background; selection and row colours are already painted.</summary>
        protected internal virtual void Paint(Graphics g, Rectangle bounds, Font font, Brush textBrush, TreeListColumn column)
        {
            if (!this.BackColor.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(this.BackColor))
                {
                    g.FillRectangle(brush, Rectangle.Inflate(bounds, -1, -1));
                }
            }

            string text = this.GetText();
            if (text.Length == 0)
            {
                return;
            }

            using (StringFormat format = column.CreateCellFormat())
            {
                Rectangle textBounds = Rectangle.Inflate(bounds, -3, 0);
                g.DrawString(text, font, textBrush, textBounds, format);
            }
        }

        public virtual void OnEdit()
        {
        }

        public virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        public virtual void OnMouseClick(MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        public virtual void OnMouseHover(MouseEventArgs e)
        {
        }

        public virtual void OnMouseLeave(MouseEventArgs e)
        {
        }
    }
}
