/*
 * Small static helpers that each wrap one language or library operation, such as a cast, a
 * concatenation, an equality test, an array allocation, a length read or a type-handle lookup,
 * plus holder classes that each expose one mutable static field. None of these classes keeps
 * instance state. Each holder field is process-wide and starts as null, so a value written from
 * one place is seen by every other caller.
 */
using System;
using System.Windows.Forms;
using SyroNor.DirectoryMonitor.Plugin.Sounds.Properties;
using SyroNor.DirectoryMonitor.Plugin.Sounds.UI;

namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Shared
{
    internal sealed class FormCast
    {
        internal static Form AsForm(object value)
        {
            // The as cast returns null instead of throwing when value is not a Form, and also when
            // value is null.
            return value as Form;
        }
    }
    internal sealed class ObjectConcat
    {
        internal static string Concat(object first, object second)
        {
            // string.Concat treats a null argument as an empty string, so Concat(null, 5) yields
            // "5".
            return string.Concat(first, second);
        }
    }
    internal sealed class StringEquality
    {
        internal static bool AreEqual(string first, string second)
        {
            // Compares string contents rather than references, and two nulls count as equal.
            return first == second;
        }
    }
    internal sealed class SettingsViewType
    {
        internal static RuntimeTypeHandle GetHandle()
        {
            return typeof(SoundsSettingsView).TypeHandle;
        }
    }
    internal sealed class StringConcat
    {
        internal static string Concat(string first, string second, string third)
        {
            return first + second + third;
        }
    }
    internal sealed class StringArrayLength
    {
        internal static UIntPtr GetLength(string[] values)
        {
            // A null array throws NullReferenceException; a non-negative Length fits in uint
            // unchanged, so a 3-element array yields 3.
            return new UIntPtr((uint)values.Length);
        }
    }
    internal sealed class ResourcesType
    {
        internal static RuntimeTypeHandle GetHandle()
        {
            return typeof(Resources).TypeHandle;
        }
    }
    internal sealed class ByteArrayLength
    {
        internal static UIntPtr GetLength(byte[] values)
        {
            return new UIntPtr((uint)values.Length);
        }
    }
    internal sealed class StringArrayFactory
    {
        internal static string[] Create(int length)
        {
            // A negative length throws OverflowException, and every element starts as null.
            return new string[length];
        }
    }
    internal sealed class PointerInequality
    {
        internal static bool AreNotEqual(IntPtr first, IntPtr second)
        {
            // Compares the raw pointer values, so IntPtr.Zero against IntPtr.Zero yields false.
            return first != second;
        }
    }
    internal sealed class ByteArrayFactory
    {
        internal static byte[] Create(int length)
        {
            // Every element of the new array starts as zero.
            return new byte[length];
        }
    }
    internal sealed class StringArrayConcat
    {
        internal static string Concat(string[] values)
        {
            return string.Concat(values);
        }
    }
    internal sealed class TypeHolder
    {
        internal static Type Value;
    }
    internal sealed class MemoryStreamHolder
    {
        internal static System.IO.MemoryStream Value;
    }
    internal sealed class SoundPlayerHolder
    {
        internal static System.Media.SoundPlayer Value;
    }
    internal sealed class SettingsViewHolder
    {
        internal static SoundsSettingsView Value;
    }
    internal sealed class ExceptionHolder
    {
        internal static Exception Value;
    }
    internal sealed class SoundControllerHolder
    {
        internal static SoundController Value;
    }
    internal sealed class ByteArrayHolder
    {
        internal static byte[] Value;
    }
}
