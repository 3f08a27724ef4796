using System; using System.Reflection; using System.Windows.Forms; using System.IO;namespace SyroNor.Utility{internal sealed class StoreEditor{internal static readonly StoreEditor fontList;}}
