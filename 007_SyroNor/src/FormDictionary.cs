using System; using System.Windows.Forms;using System.Reflection;namespace SyroNor.Utility{internal sealed class FormDictionary{protected internal static readonly FormDictionary fontList;}}
