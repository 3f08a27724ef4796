/*
 * Provides a grid summary that stores the base class's count as a double and renders that stored
 * value as text in the user's current culture.
 */
using SYSALIN.Controls.Grid.Summary;

namespace SyroNor.DirectoryMonitor.Plugin.GridLog.UI
{
    sealed internal class CountSummarizer : SummarizerBase
    {
        public override void Calculate()
        {
            SetValue((double)GetCount());
        }

        public override string GetText()
        {
            double val = GetValue();
            // Formatting with the current culture means digit grouping and decimal separators
            // follow the user's locale settings.
            return val.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
