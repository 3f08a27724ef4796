using System; using System.Windows.Forms; namespace SyroNor.Utility{internal sealed class BitmapLayout{protected internal static readonly BitmapLayout fontList;}}
