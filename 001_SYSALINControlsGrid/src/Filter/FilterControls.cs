namespace SYSALIN.Controls.Grid.Filter
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using SYSALIN.Controls.Grid.Data;

    /// <summary>A column filter pop-up (created from FilterBase.ControlType).</summary>
    public interface IFilterControl
    {
        void Initialize(TreeListView treeListView, TreeListColumn column);
    }

    /// <summary>The panel under a column header that holds the filter pop-up.</summary>
    public class FilterHost : Panel
    {
        private IFilterControl filter;

        public IFilterControl Filter
        {
            get { return this.filter; }
            set
            {
                this.Controls.Clear();
                this.filter = value;
                Control control = value as Control;
                if (control != null)
                {
                    this.BorderStyle = BorderStyle.FixedSingle;
                    control.Dock = DockStyle.Fill;
                    this.Controls.Add(control);
                }
            }
        }
    }

    /// <summary>
    /// Pop-up of a ColumnFilter: a "contains" text box and a check list of the column's values.
    /// OK applies the choice; Clear removes the filter.
    /// </summary>
    public class ColumnFilterControl : UserControl, IFilterControl
    {
        private const string AllText = "(All)";
        private const string EmptyText = "(Empty)";

        private readonly TextBox textBox = new TextBox();
        private readonly CheckedListBox listBox = new CheckedListBox();
        private readonly Button buttonOk = new Button();
        private readonly Button buttonClear = new Button();
        private TreeListView treeListView;
        private ColumnFilter filter;
        private bool updating;

        public ColumnFilterControl()
        {
            this.Size = new Size(220, 260);
            this.BackColor = SystemColors.Window;
            this.textBox.SetBounds(4, 4, 212, 20);
            this.textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.listBox.SetBounds(4, 28, 212, 196);
            this.listBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBox.CheckOnClick = true;
            this.listBox.IntegralHeight = false;
            this.listBox.ItemCheck += this.ListBox_ItemCheck;
            this.buttonOk.Text = "OK";
            this.buttonOk.SetBounds(60, 230, 75, 24);
            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOk.Click += (s, e) => this.ApplyFilter();
            this.buttonClear.Text = "Clear";
            this.buttonClear.SetBounds(141, 230, 75, 24);
            this.buttonClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClear.Click += (s, e) => this.ClearFilter();
            this.Controls.AddRange(new Control[] { this.textBox, this.listBox, this.buttonOk, this.buttonClear });
        }

        /// <summary>Lists the distinct texts of the column's cells over all rows, checked as the filter keeps them.</summary>
        public void Initialize(TreeListView treeListView, TreeListColumn column)
        {
            this.treeListView = treeListView;
            this.filter = column.Filter as ColumnFilter;
            List<string> values = treeListView.Rows
                .Select(r => r.GetCell(column.Index))
                .OrderBy(c => c == null ? null : c.Value, CellValueComparer.Instance)
                .Select(c => c == null ? string.Empty : c.GetText())
                .Distinct()
                .ToList();
            this.updating = true;
            this.listBox.Items.Add(AllText, this.filter == null || this.filter.SelectedValues == null);
            foreach (string value in values)
            {
                bool keep = this.filter == null || this.filter.SelectedValues == null || this.filter.SelectedValues.Contains(value);
                this.listBox.Items.Add(value.Length == 0 ? EmptyText : value, keep);
            }

            this.updating = false;
            this.textBox.Text = this.filter == null ? string.Empty : this.filter.FilterText;
        }

        /// <summary>Keeps the checked values (all checked: no restriction) and the text, then refilters.</summary>
        public void ApplyFilter()
        {
            if (this.filter != null)
            {
                List<string> selected = new List<string>();
                bool all = true;
                for (int i = 1; i < this.listBox.Items.Count; i++)
                {
                    if (this.listBox.GetItemChecked(i))
                    {
                        string text = (string)this.listBox.Items[i];
                        selected.Add(text == EmptyText ? string.Empty : text);
                    }
                    else
                    {
                        all = false;
                    }
                }

                this.filter.SelectedValues = all ? null : new HashSet<string>(selected);
                this.filter.FilterText = this.textBox.Text;
                FilterBase.ReapplyFilters(this.treeListView);
            }

            this.treeListView.HideColumnFilter();
        }

        public void ClearFilter()
        {
            if (this.filter != null)
            {
                this.filter.Clear();
                FilterBase.ReapplyFilters(this.treeListView);
            }

            this.treeListView.HideColumnFilter();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.treeListView.HideColumnFilter();
                return true;
            }

            if (keyData == Keys.Enter)
            {
                this.ApplyFilter();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (this.updating || e.Index != 0)
            {
                return;
            }

            this.updating = true;
            for (int i = 1; i < this.listBox.Items.Count; i++)
            {
                this.listBox.SetItemChecked(i, e.NewValue == CheckState.Checked);
            }

            this.updating = false;
        }
    }

    /// <summary>
    /// A text box that shows EmptyText (greyed) while it is empty and not focused. The text is a
    /// label laid over the box in the same parent.
    /// </summary>
    public class CueTextBox : TextBox
    {
        private readonly Label cue = new Label();

        public CueTextBox()
        {
            this.cue.ForeColor = SystemColors.GrayText;
            this.cue.AutoSize = false;
            this.cue.TextAlign = ContentAlignment.MiddleLeft;
            this.cue.Click += (s, e) => this.Focus();
        }

        public string EmptyText
        {
            get { return this.cue.Text; }
            set { this.cue.Text = value; }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (this.cue.Parent != null)
            {
                this.cue.Parent.Controls.Remove(this.cue);
            }

            if (this.Parent != null)
            {
                this.Parent.Controls.Add(this.cue);
                this.UpdateCue();
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            this.UpdateCue();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.UpdateCue();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.UpdateCue();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.UpdateCue();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.UpdateCue();
        }

        private void UpdateCue()
        {
            this.cue.Bounds = this.Bounds;
            this.cue.BackColor = this.BackColor;
            this.cue.Font = this.Font;
            this.cue.Visible = this.TextLength == 0 && !this.Focused;
            this.cue.BringToFront();
        }
    }

    /// <summary>
    /// Search box for the whole grid: typing sets the TreeList's GlobalFilter text, so only rows
    /// with a cell containing it stay shown.
    /// </summary>
    public class GlobalTextFilterControl : UserControl
    {
        private readonly CueTextBox textBox = new CueTextBox();

        public GlobalTextFilterControl()
        {
            this.BorderColorTop = this.BorderColorBottom = this.BorderColorLeft = this.BorderColorRight = SystemColors.ControlDark;
            this.FocusBackColor = SystemColors.Window;
            this.BackColor = SystemColors.Window;
            this.Padding = new Padding(4, 4, 4, 2);
            this.Size = new Size(200, 24);
            this.textBox.BorderStyle = BorderStyle.None;
            this.textBox.Dock = DockStyle.Fill;
            this.textBox.TextChanged += this.TextBox_TextChanged;
            this.textBox.Enter += (s, e) => this.textBox.BackColor = this.FocusBackColor;
            this.textBox.Leave += (s, e) => this.textBox.BackColor = this.BackColor;
            this.Controls.Add(this.textBox);
        }

        public TreeListView TreeList { get; set; }

        public Color BorderColorTop { get; set; }

        public Color BorderColorBottom { get; set; }

        public Color BorderColorLeft { get; set; }

        public Color BorderColorRight { get; set; }

        public Color FocusBackColor { get; set; }

        public CueTextBox GetTextBox()
        {
            return this.textBox;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = this.ClientRectangle;
            using (Pen top = new Pen(this.BorderColorTop), bottom = new Pen(this.BorderColorBottom), left = new Pen(this.BorderColorLeft), right = new Pen(this.BorderColorRight))
            {
                e.Graphics.DrawLine(top, r.Left, r.Top, r.Right - 1, r.Top);
                e.Graphics.DrawLine(bottom, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                e.Graphics.DrawLine(left, r.Left, r.Top, r.Left, r.Bottom - 1);
                e.Graphics.DrawLine(right, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            }
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.TreeList == null || this.TreeList.GlobalFilter == null)
            {
                return;
            }

            this.TreeList.GlobalFilter.FilterText = this.textBox.Text;
            FilterBase.ReapplyFilters(this.TreeList);
        }
    }
}
