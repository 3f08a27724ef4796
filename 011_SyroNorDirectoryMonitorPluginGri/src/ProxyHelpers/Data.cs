/*
 * Each helper here does a single step: a cast, a length read, an equality test, a string join, an
 * array allocation or a type-handle lookup, so callers can reach that step through a method call.
 * The holder classes at the end each keep one static field of a given type. Those fields belong to
 * the whole process and start as null. Every caller that touches a field shares it, and nothing
 * locks around reads or writes.
 */
namespace ProxyHelpers
{
	/// <summary>
	/// A direct cast like this throws InvalidCastException when the object is not an Image, while a
	/// null argument comes back as null.
	/// </summary>
	internal sealed class ImageCast
	{
		internal static System.Drawing.Image Cast(object value)
		{
			return (System.Drawing.Image)value;
		}
	}

	internal sealed class ByteArrayLength
	{
		/// <summary>
		/// Reads Length, so a null array throws NullReferenceException; the int is never negative,
		/// so widening to nuint keeps the value, e.g. 16 stays 16.
		/// </summary>
		internal static nuint Get(byte[] bytes)
		{
			return (nuint)bytes.Length;
		}
	}

	/// <summary>
	/// The returned handle can be turned back into the Type with Type.GetTypeFromHandle.
	/// </summary>
	internal sealed class ResourcesTypeHandle
	{
		internal static System.RuntimeTypeHandle Get()
		{
			return typeof(SyroNor.DirectoryMonitor.Plugin.GridLog.Properties.Resources).TypeHandle;
		}
	}

	internal sealed class GridLogViewTypeHandle
	{
		internal static System.RuntimeTypeHandle Get()
		{
			return typeof(SyroNor.DirectoryMonitor.Plugin.GridLog.UI.GridLogView).TypeHandle;
		}
	}

	internal sealed class BitmapCast
	{
		internal static System.Drawing.Bitmap Cast(object value)
		{
			return (System.Drawing.Bitmap)value;
		}
	}

	/// <summary>
	/// nint and IntPtr name the same type, so this compares the raw values and returns true when
	/// they differ.
	/// </summary>
	internal sealed class IntPtrInequality
	{
		internal static bool Compare(System.IntPtr left, nint right)
		{
			return left != right;
		}
	}

	internal sealed class ToolStripItemArrayFactory
	{
		internal static System.Windows.Forms.ToolStripItem[] Create(int length)
		{
			return new System.Windows.Forms.ToolStripItem[length];
		}
	}

	/// <summary>
	/// The as cast returns null instead of throwing when the object is another type, so callers
	/// must check the result.
	/// </summary>
	internal sealed class TreeListCellCast
	{
		internal static SYSALIN.Controls.Grid.Data.TreeListCell Cast(object value)
		{
			return value as SYSALIN.Controls.Grid.Data.TreeListCell;
		}
	}

	/// <summary>
	/// Any object implementing IList&lt;TreeListElement&gt;, such as a List&lt;TreeListElement&gt;,
	/// passes; other collections give null.
	/// </summary>
	internal sealed class TreeListElementListCast
	{
		internal static System.Collections.Generic.IList<SYSALIN.Controls.Grid.Data.TreeListElement> Cast(object value)
		{
			return value as System.Collections.Generic.IList<SYSALIN.Controls.Grid.Data.TreeListElement>;
		}
	}

	internal sealed class StringArrayConcat
	{
		/// <summary>
		/// Null elements count as empty, e.g. {"a", null, "b"} gives "ab", but a null array throws
		/// ArgumentNullException.
		/// </summary>
		internal static string Concat(string[] values)
		{
			return string.Concat(values);
		}
	}

	/// <summary>
	/// As with the other array factories, a negative length throws OverflowException, zero gives an
	/// empty array, and elements start at their default.
	/// </summary>
	internal sealed class CharArrayFactory
	{
		internal static char[] Create(int length)
		{
			return new char[length];
		}
	}

	/// <summary>
	/// Applies whatever != the FileSystemInfo type defines; without an overload this is reference
	/// inequality.
	/// </summary>
	internal sealed class FileSystemInfoInequality
	{
		internal static bool Compare(Alphaleonis.Win32.Filesystem.FileSystemInfo left, Alphaleonis.Win32.Filesystem.FileSystemInfo right)
		{
			return left != right;
		}
	}

	internal sealed class ToolStripItemCast
	{
		internal static System.Windows.Forms.ToolStripItem Cast(object value)
		{
			return (System.Windows.Forms.ToolStripItem)value;
		}
	}

	/// <summary>
	/// Nulls become empty and other values use ToString, e.g. ("id", 5) gives "id5".
	/// </summary>
	internal sealed class ObjectConcat
	{
		internal static string Concat(object first, object second)
		{
			return string.Concat(first, second);
		}
	}

	internal sealed class FormCast
	{
		internal static System.Windows.Forms.Form Cast(object value)
		{
			return value as System.Windows.Forms.Form;
		}
	}

	internal sealed class TreeListElementCast
	{
		internal static SYSALIN.Controls.Grid.Data.TreeListElement Cast(object value)
		{
			return (SYSALIN.Controls.Grid.Data.TreeListElement)value;
		}
	}

	internal sealed class DirectoryCellCast
	{
		internal static SYSALIN.Controls.Grid.Cells.DirectoryCell Cast(object value)
		{
			return value as SYSALIN.Controls.Grid.Cells.DirectoryCell;
		}
	}

	internal sealed class ObjectArrayFactory
	{
		internal static object[] Create(int length)
		{
			return new object[length];
		}
	}

	internal sealed class TwoStringConcat
	{
		/// <summary>
		/// The + operator treats a null operand as empty, so (null, null) yields an empty string,
		/// not null.
		/// </summary>
		internal static string Concat(string first, string second)
		{
			return first + second;
		}
	}

	internal sealed class DisposableCast
	{
		internal static System.IDisposable Cast(object value)
		{
			return value as System.IDisposable;
		}
	}

	internal sealed class StringEquality
	{
		/// <summary>
		/// String == compares contents ordinally, so two separate instances holding "a" are equal,
		/// and null equals only null.
		/// </summary>
		internal static bool Compare(string left, string right)
		{
			return left == right;
		}
	}

	internal sealed class ByteArrayFactory
	{
		internal static byte[] Create(int length)
		{
			return new byte[length];
		}
	}

	internal sealed class FileCellCast
	{
		internal static SYSALIN.Controls.Grid.Cells.FileCell Cast(object value)
		{
			return value as SYSALIN.Controls.Grid.Cells.FileCell;
		}
	}

	internal sealed class ThreeStringConcat
	{
		internal static string Concat(string first, string second, string third)
		{
			return first + second + third;
		}
	}

	internal sealed class StringArrayFactory
	{
		internal static string[] Create(int length)
		{
			return new string[length];
		}
	}

	internal sealed class MonitoringEventArgsEquality
	{
		/// <summary>
		/// Relies on the == defined for MonitoringEventArgs; without an overload this is reference
		/// equality.
		/// </summary>
		internal static bool Compare(SyroNor.Core.Plugin.MonitoringEventArgs left, SyroNor.Core.Plugin.MonitoringEventArgs right)
		{
			return left == right;
		}
	}

	/// <summary>
	/// A write to any holder replaces the value for every later reader in the process.
	/// </summary>
	internal sealed class ByteArrayHolder
	{
		internal static byte[] Value;
	}

	internal sealed class TreeListElementHolder
	{
		internal static SYSALIN.Controls.Grid.Data.TreeListElement Value;
	}

	internal sealed class ColumnFilterHolder
	{
		internal static SYSALIN.Controls.Grid.Filter.ColumnFilter Value;
	}

	internal sealed class GridLogViewHolder
	{
		internal static SyroNor.DirectoryMonitor.Plugin.GridLog.UI.GridLogView Value;
	}

	internal sealed class MemoryStreamHolder
	{
		internal static System.IO.MemoryStream Value;
	}

	internal sealed class ImageHolder
	{
		internal static System.Drawing.Image Value;
	}

	internal sealed class MonitoringEventArgsHolder
	{
		internal static SyroNor.Core.Plugin.MonitoringEventArgs Value;
	}

	internal sealed class ExceptionHolder
	{
		internal static System.Exception Value;
	}

	internal sealed class FileSystemInfoHolder
	{
		internal static Alphaleonis.Win32.Filesystem.FileSystemInfo Value;
	}

	internal sealed class StringHolder
	{
		internal static string Value;
	}

	internal sealed class TypeHolder
	{
		internal static System.Type Value;
	}
}
