namespace SYSALIN.Controls.Grid.Summary
{
    using System;
    using System.Collections.Generic;
    using SYSALIN.Controls.Grid.Data;

    /// <summary>
    /// A summary for one column, shown in the summary row. The view feeds every cell of the
    /// column to Summarize, then calls Calculate, which sets the value GetText shows.
    /// </summary>
    public abstract class SummarizerBase
    {
        private int count;
        private double sum;
        private double value;

        /// <summary>
        /// Counts the cell and adds its value to the sum when it is a number. Cells of rows a
        /// filter hides are left out.
        /// </summary>
        public virtual void Summarize(TreeListCell cell)
        {
            if (cell != null && cell.ParentRow != null && !cell.ParentRow.Visible)
            {
                return;
            }

            this.count++;
            if (cell == null || cell.Value == null)
            {
                return;
            }

            IConvertible convertible = cell.Value as IConvertible;
            if (convertible != null && !(cell.Value is string) && !(cell.Value is DateTime) && !(cell.Value is bool))
            {
                try
                {
                    this.sum += convertible.ToDouble(null);
                }
                catch (InvalidCastException)
                {
                }
            }
        }

        public virtual void Reset()
        {
            this.count = 0;
            this.sum = 0;
            this.value = 0;
        }

        public abstract void Calculate();

        public abstract string GetText();

        protected int GetCount()
        {
            return this.count;
        }

        protected double GetSum()
        {
            return this.sum;
        }

        protected void SetValue(double value)
        {
            this.value = value;
        }

        protected double GetValue()
        {
            return this.value;
        }
    }

    /// <summary>The summarizers of each column.</summary>
    public class ColumnSummarizerCollection
    {
        private readonly Dictionary<TreeListColumn, List<SummarizerBase>> summarizers = new Dictionary<TreeListColumn, List<SummarizerBase>>();

        public void AddSummarizer(TreeListColumn column, SummarizerBase summarizer)
        {
            List<SummarizerBase> list;
            if (!this.summarizers.TryGetValue(column, out list))
            {
                list = new List<SummarizerBase>();
                this.summarizers.Add(column, list);
            }

            list.Add(summarizer);
        }

        /// <summary>The column's summarizers; an empty list when it has none.</summary>
        public List<SummarizerBase> GetSummarizers(TreeListColumn column)
        {
            List<SummarizerBase> list;
            return column != null && this.summarizers.TryGetValue(column, out list) ? list : new List<SummarizerBase>();
        }

        public void Reset()
        {
            foreach (List<SummarizerBase> list in this.summarizers.Values)
            {
                list.ForEach(s => s.Reset());
            }
        }

        public void Calculate()
        {
            foreach (List<SummarizerBase> list in this.summarizers.Values)
            {
                list.ForEach(s => s.Calculate());
            }
        }

        public void Clear()
        {
            this.summarizers.Clear();
        }
    }
}
