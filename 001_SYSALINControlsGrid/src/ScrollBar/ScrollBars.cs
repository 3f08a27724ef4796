namespace SYSALIN.Controls.Grid.ScrollBar
{
    using System.Drawing;
    using System.Windows.Forms;
    using SYSALIN.Controls.Grid.Render;

    /// <summary>
    /// Colours a renderer gives its scroll bars. The bars are the standard WinForms bars, so the
    /// colours are kept for the theme but the system draws the bars.
    /// </summary>
    public class ScrollBarExRenderer
    {
        public Color BackColor { get; set; }

        public Color ThumbColor { get; set; }
    }

    /// <summary>Scroll bar colours of the Metro renderer, following its scheme.</summary>
    public class ScrollBarExRendererMetro : ScrollBarExRenderer
    {
        public void ApplyColorScheme(MetroScheme scheme)
        {
            this.BackColor = Color.White;
            this.ThumbColor = MetroTreeListRenderer.GetAccentColor(scheme);
        }
    }

    /// <summary>The grid's horizontal scroll bar.</summary>
    public class HScrollBarEx : HScrollBar
    {
        /// <summary>Pixels one wheel notch scrolls.</summary>
        public int WheelSize { get; set; }

        public ScrollBarExRenderer Renderer { get; set; }
    }

    /// <summary>The grid's vertical scroll bar.</summary>
    public class VScrollBarEx : VScrollBar
    {
        /// <summary>Pixels one wheel notch scrolls.</summary>
        public int WheelSize { get; set; }

        public ScrollBarExRenderer Renderer { get; set; }
    }

    /// <summary>Scrolling of the grid's bars within their range.</summary>
    public static class ScrollBarExtensions
    {
        /// <summary>Sets Value kept within Minimum and Maximum; returns whether it changed.</summary>
        public static bool SetValueClamped(this ScrollBar bar, int value)
        {
            int clamped = System.Math.Max(bar.Minimum, System.Math.Min(bar.Maximum, value));
            if (clamped == bar.Value)
            {
                return false;
            }

            bar.Value = clamped;
            return true;
        }
    }
}
