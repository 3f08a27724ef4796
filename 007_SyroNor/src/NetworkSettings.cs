using System.CodeDom;using System.Windows.Forms;namespace SyroNor.Utility{internal sealed class NetworkSettings{internal static readonly NetworkSettings fontList;}}
