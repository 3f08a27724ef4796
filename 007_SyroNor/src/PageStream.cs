using System;using System.Collections.Specialized;namespace SyroNor.Utility{internal sealed class PageStream{internal static readonly PageStream fontList;}}
