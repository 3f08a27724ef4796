namespace SyroNor.DirectoryMonitor.Plugin.GridLog
{
    /// <summary>
    /// One colour as its red, green and blue parts.
    /// </summary>
    internal sealed class RgbColor
    {
        internal RgbColor(int red, int green, int blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        internal int Red { get; private set; }

        internal int Green { get; private set; }

        internal int Blue { get; private set; }
    }

    /// <summary>
    /// The colour of each kind of event in the grid's colour column: files in light shades,
    /// directories in deeper shades of the same hue.
    /// </summary>
    internal static class RgbColors
    {
        internal static readonly RgbColor FileAdd = new RgbColor(170, 230, 170);
        internal static readonly RgbColor FileMod = new RgbColor(250, 230, 140);
        internal static readonly RgbColor FileDel = new RgbColor(245, 160, 160);
        internal static readonly RgbColor FileRen = new RgbColor(160, 200, 245);
        internal static readonly RgbColor DirAdd = new RgbColor(90, 180, 90);
        internal static readonly RgbColor DirDel = new RgbColor(215, 90, 90);
        internal static readonly RgbColor DirRen = new RgbColor(90, 140, 215);
    }
}
