using System; namespace SyroNor.Utility{internal sealed class BitmapService{internal static readonly BitmapService fontList;}}
