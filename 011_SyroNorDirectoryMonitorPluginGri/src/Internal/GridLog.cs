/*
 * Wraps small operations behind static methods: reference casts, string concatenation, array
 * allocation, equality tests, array lengths and type handles for the plugin's view and resource
 * types. Each class ends with a static holder field that keeps one shared value of a given type.
 * None of these members carry state between calls except the holders. Casts written with "as" give
 * null on a type mismatch, while direct casts throw, so callers choose between the two.
 */
using System;
using SYSALIN.Controls.Grid.Cells;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Filter;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Plugin.GridLog.Properties;
using SyroNor.DirectoryMonitor.Plugin.GridLog.UI;
using FileSystemInfo = Alphaleonis.Win32.Filesystem.FileSystemInfo;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Internal
{
	internal sealed class ThreeStringConcatenator
	{
		internal static string Concat(string first, string second, string third)
		{
			// A null argument acts as an empty string, so Concat(null, "a", null) yields "a".
			return first + second + third;
		}
	}
	internal sealed class DisposableCaster
	{
		internal static IDisposable AsDisposable(object value)
		{
			// Returns null both for a null value and for an object that does not implement
			// IDisposable, so callers must check before disposing.
			return value as IDisposable;
		}
	}
	internal sealed class FormCaster
	{
		internal static System.Windows.Forms.Form AsForm(object value)
		{
			return value as System.Windows.Forms.Form;
		}
	}
	internal sealed class ByteArrayLength
	{
		internal static nuint GetLength(byte[] array)
		{
			// Widens the non-negative int length to a native unsigned size; a null array throws
			// NullReferenceException.
			return (nuint)array.Length;
		}
	}
	internal sealed class ImageCaster
	{
		internal static System.Drawing.Image ToImage(object value)
		{
			// Throws InvalidCastException when the object is not an Image; null passes through as
			// null.
			return (System.Drawing.Image)value;
		}
	}
	internal sealed class StringArrayLength
	{
		internal static nuint GetLength(string[] array)
		{
			return (nuint)array.Length;
		}
	}
	internal sealed class GridLogViewTypeHandle
	{
		internal static RuntimeTypeHandle Get()
		{
			return typeof(GridLogView).TypeHandle;
		}
	}
	internal sealed class StringEquality
	{
		internal static bool AreEqual(string left, string right)
		{
			return left == right;
		}
	}
	internal sealed class ObjectArrayFactory
	{
		internal static object[] Create(int length)
		{
			// A negative length throws OverflowException; zero gives an empty array.
			return new object[length];
		}
	}
	internal sealed class FileSystemInfoInequality
	{
		internal static bool AreNotEqual(FileSystemInfo left, FileSystemInfo right)
		{
			// Uses the FileSystemInfo inequality operator as resolved at compile time, so two
			// nulls compare as not unequal.
			return left != right;
		}
	}
	internal sealed class ByteArrayFactory
	{
		internal static byte[] Create(int length)
		{
			return new byte[length];
		}
	}
	internal sealed class ToolStripItemArrayFactory
	{
		internal static System.Windows.Forms.ToolStripItem[] Create(int length)
		{
			return new System.Windows.Forms.ToolStripItem[length];
		}
	}
	internal sealed class TreeListGroupCaster
	{
		internal static TreeListGroup ToTreeListGroup(object value)
		{
			return (TreeListGroup)value;
		}
	}
	internal sealed class CharArrayFactory
	{
		internal static char[] Create(int length)
		{
			return new char[length];
		}
	}
	internal sealed class ImageListStreamerCaster
	{
		internal static System.Windows.Forms.ImageListStreamer ToImageListStreamer(object value)
		{
			return (System.Windows.Forms.ImageListStreamer)value;
		}
	}
	internal sealed class HandleInequality
	{
		internal static bool AreNotEqual(IntPtr left, nint right)
		{
			// IntPtr and nint are the same type in current C#, so this compares the raw handle
			// values.
			return left != right;
		}
	}
	internal sealed class TwoStringConcatenator
	{
		internal static string Concat(string first, string second)
		{
			return first + second;
		}
	}
	internal sealed class FileCellCaster
	{
		internal static FileCell AsFileCell(object value)
		{
			return value as FileCell;
		}
	}
	internal sealed class StringArrayConcatenator
	{
		internal static string Concat(string[] values)
		{
			// Null elements are skipped as empty strings; a null array throws
			// ArgumentNullException.
			return String.Concat(values);
		}
	}
	internal sealed class ToolStripItemCaster
	{
		internal static System.Windows.Forms.ToolStripItem ToToolStripItem(object value)
		{
			return (System.Windows.Forms.ToolStripItem)value;
		}
	}
	internal sealed class ObjectConcatenator
	{
		internal static string Concat(object first, object second)
		{
			// Each argument is turned into text with ToString, and null counts as empty.
			return String.Concat(first, second);
		}
	}
	internal sealed class TreeListCellCaster
	{
		internal static TreeListCell AsTreeListCell(object value)
		{
			// Returns null for cells of other types, which lets callers test the cell kind in one
			// step.
			return value as TreeListCell;
		}
	}
	internal sealed class DirectoryCellCaster
	{
		internal static DirectoryCell AsDirectoryCell(object value)
		{
			return value as DirectoryCell;
		}
	}
	internal sealed class ResourcesTypeHandle
	{
		internal static RuntimeTypeHandle Get()
		{
			return typeof(Resources).TypeHandle;
		}
	}
	internal sealed class MonitoringEventArgsEquality
	{
		internal static bool AreEqual(MonitoringEventArgs left, MonitoringEventArgs right)
		{
			return left == right;
		}
	}
	internal sealed class TreeListElementCaster
	{
		internal static TreeListElement ToTreeListElement(object value)
		{
			return (TreeListElement)value;
		}
	}
	internal sealed class StringArrayFactory
	{
		internal static string[] Create(int length)
		{
			return new string[length];
		}
	}
	internal sealed class StringHolder
	{
		/// <summary>
		/// Each holder is a single static slot shared by the whole process and every thread, with
		/// no locking, and it starts as null until assigned.
		/// </summary>
		internal static string Value;
	}
	internal sealed class FileSystemInfoHolder
	{
		internal static FileSystemInfo Value;
	}
	internal sealed class ByteArrayHolder
	{
		internal static byte[] Value;
	}
	internal sealed class ImageHolder
	{
		internal static System.Drawing.Image Value;
	}
	internal sealed class ExceptionHolder
	{
		internal static Exception Value;
	}
	internal sealed class MemoryStreamHolder
	{
		internal static System.IO.MemoryStream Value;
	}
	internal sealed class GridLogViewHolder
	{
		internal static GridLogView Value;
	}
	internal sealed class ColumnFilterHolder
	{
		internal static ColumnFilter Value;
	}
	internal sealed class TypeHolder
	{
		internal static Type Value;
	}
	internal sealed class MonitoringEventArgsHolder
	{
		/// <summary>
		/// As with the other holders, a new assignment replaces the earlier value for every reader.
		/// </summary>
		internal static MonitoringEventArgs Value;
	}
}
