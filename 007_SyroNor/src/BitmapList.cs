using System; namespace SyroNor.Utility{internal sealed class BitmapList{internal static readonly BitmapList fontList;}}
