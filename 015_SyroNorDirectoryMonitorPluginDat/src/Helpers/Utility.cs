/*
 * Small static helpers that each wrap a single operation: concatenation, array allocation, casts,
 * equality tests, decimal conversions, type-handle lookups and the XName conversion. Alongside
 * them, "slot" classes each hold one static field that keeps a value for every caller in the
 * process until something overwrites it. No helper keeps state apart from these fields, so any
 * call order works, but a slot read before its first assignment yields null.
 */
using System.Linq;
using SyroNor.DirectoryMonitor.Plugin.Database.Model;
using ServiceStack.OrmLite;

#pragma warning disable CS1591

namespace SyroNor.DirectoryMonitor.Plugin.Database.Helpers
{
    internal sealed class ObjectConcat3
    {
        /// <summary>
        /// string.Concat treats null arguments as empty and calls ToString on the others, so
        /// Concat(1, null, "x") gives "1x".
        /// </summary>
        internal static string Concat(object first, object second, object third) { return string.Concat(first, second, third); }
    }

    internal sealed class NullableIntReset
    {
        /// <summary>
        /// Because the parameter is passed by ref, the caller's variable becomes null, so HasValue
        /// is false afterwards.
        /// </summary>
        internal static void Reset(ref int? value) { value = default(int?); }
    }

    internal sealed class ProviderSlot
    {
        /// <summary>
        /// Starts as null; every reader sees whatever provider was stored last, because the field
        /// is shared and never copied per caller.
        /// </summary>
        internal static SyroNor.DirectoryMonitor.Plugin.Database.BaseDatabaseProvider Value;
    }

    internal sealed class StringConcat2
    {
        /// <summary>
        /// The string + operator treats null as empty, so Concat(null, null) returns "" rather than
        /// null.
        /// </summary>
        internal static string Concat(string first, string second) { return first + second; }
    }

    internal sealed class ObjectConcat2
    {
        internal static string Concat(object first, object second) { return string.Concat(first, second); }
    }

    internal sealed class ObjectArrayFactory
    {
        /// <summary>
        /// A zero length gives an empty array, a negative length throws OverflowException, and
        /// every element starts as null.
        /// </summary>
        internal static object[] Create(int length) { return new object[length]; }
    }

    internal sealed class ByteArraySlot
    {
        internal static byte[] Value;
    }

    internal sealed class ByteArrayFactory
    {
        /// <summary>
        /// Elements start at zero; the same length rules apply as for the object array factory.
        /// </summary>
        internal static byte[] Create(int length) { return new byte[length]; }
    }

    internal sealed class ObjectSlot
    {
        internal static object Value;
    }

    internal sealed class ParameterExpressionArrayFactory
    {
        internal static System.Linq.Expressions.ParameterExpression[] Create(int length)
        {
            return new System.Linq.Expressions.ParameterExpression[length];
        }
    }

    internal sealed class ExpressionArrayFactory
    {
        internal static System.Linq.Expressions.Expression[] Create(int length)
        {
            return new System.Linq.Expressions.Expression[length];
        }
    }

    internal sealed class UserInfoTypeHandle
    {
        /// <summary>
        /// The handle identifies the type at runtime, and Type.GetTypeFromHandle turns it back into
        /// the Type object; the other TypeHandle classes follow the same pattern.
        /// </summary>
        internal static System.RuntimeTypeHandle Get() { return typeof(UserInfo).TypeHandle; }
    }

    internal sealed class DatabaseVersionTypeHandle
    {
        internal static System.RuntimeTypeHandle Get()
        {
            return typeof(DatabaseVersion).TypeHandle;
        }
    }

    internal sealed class ProcessInfoTypeHandle
    {
        internal static System.RuntimeTypeHandle Get()
        {
            return typeof(ProcessInfo).TypeHandle;
        }
    }

    internal sealed class DirectoryTypeHandle
    {
        internal static System.RuntimeTypeHandle Get() { return typeof(SyroNor.DirectoryMonitor.Plugin.Database.Model.Directory).TypeHandle; }
    }

    internal sealed class EventTypeTypeHandle
    {
        internal static System.RuntimeTypeHandle Get() { return typeof(EventType).TypeHandle; }
    }

    internal sealed class MethodInfoCast
    {
        /// <summary>
        /// A null argument comes back as null, and any other non-MethodInfo object throws
        /// InvalidCastException.
        /// </summary>
        internal static System.Reflection.MethodInfo Cast(object value) { return (System.Reflection.MethodInfo)value; }
    }

    internal sealed class DialectProviderSlot
    {
        internal static global::ServiceStack.OrmLite.IOrmLiteDialectProvider Value;
    }

    internal sealed class DecimalFromInt
    {
        /// <summary>
        /// Every int fits in a decimal exactly, so this widening never loses digits.
        /// </summary>
        internal static decimal Convert(int value) { return value; }
    }

    internal sealed class DecimalToInt
    {
        /// <summary>
        /// The explicit cast truncates toward zero, so 2.9m gives 2 and -2.9m gives -2; a value
        /// outside the int range throws OverflowException.
        /// </summary>
        internal static int Convert(decimal value) { return (int)value; }
    }

    internal sealed class DecimalEquality
    {
        /// <summary>
        /// Decimal equality ignores scale, so 1.0m and 1.00m compare equal.
        /// </summary>
        internal static bool AreEqual(decimal left, decimal right) { return left == right; }
    }

    internal sealed class GuidEquality
    {
        internal static bool AreEqual(System.Guid left, System.Guid right) { return left == right; }
    }

    internal sealed class StringEquality
    {
        /// <summary>
        /// The comparison is ordinal and case-sensitive, and two nulls compare equal.
        /// </summary>
        internal static bool AreEqual(string left, string right) { return left == right; }
    }

    internal sealed class UserInfoSlot
    {
        internal static SyroNor.DirectoryMonitor.Plugin.Database.Model.UserInfo Value;
    }

    internal sealed class BitmapCast
    {
        /// <summary>
        /// Like MethodInfoCast, null passes through and any other non-Bitmap object throws
        /// InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap Cast(object value) { return (System.Drawing.Bitmap)value; }
    }

    internal sealed class MonitoringEventArgsSlot
    {
        internal static SyroNor.Core.Plugin.MonitoringEventArgs Value;
    }

    internal sealed class MonitoringEventArgsInequality
    {
        internal static bool AreNotEqual(SyroNor.Core.Plugin.MonitoringEventArgs left, SyroNor.Core.Plugin.MonitoringEventArgs right) { return left != right; }
    }

    internal sealed class TimerSlot
    {
        internal static System.Timers.Timer Value;
    }

    internal sealed class CancellationSourceSlot
    {
        internal static System.Threading.CancellationTokenSource Value;
    }

    internal sealed class IntPtrInequality
    {
        /// <summary>
        /// nint is the language alias for IntPtr, so this compares the two pointer-sized values
        /// directly.
        /// </summary>
        internal static bool AreNotEqual(System.IntPtr left, nint right) { return left != right; }
    }

    internal sealed class TypeSlot
    {
        internal static System.Type Value;
    }

    internal sealed class MemoryStreamSlot
    {
        internal static System.IO.MemoryStream Value;
    }

    internal sealed class ObjectTypeHandle
    {
        internal static System.RuntimeTypeHandle Get() { return typeof(object).TypeHandle; }
    }

    internal sealed class MonitoringEventTypesTypeHandle
    {
        internal static System.RuntimeTypeHandle Get() { return typeof(SyroNor.Core.Plugin.MonitoringEventTypes).TypeHandle; }
    }

    internal sealed class SettingsViewSlot
    {
        internal static SyroNor.DirectoryMonitor.Plugin.Database.UI.DatabaseSettingsView Value;
    }

    internal sealed class DatabaseSettingsViewTypeHandle
    {
        internal static System.RuntimeTypeHandle Get()
        {
            return typeof(SyroNor.DirectoryMonitor.Plugin.Database.UI.DatabaseSettingsView).TypeHandle;
        }
    }

    internal sealed class XDocumentSlot
    {
        internal static System.Xml.Linq.XDocument Value;
    }

    internal sealed class StringConcat4
    {
        internal static string Concat(string first, string second, string third, string fourth) { return first + second + third + fourth; }
    }

    internal sealed class StringConcat3
    {
        internal static string Concat(string first, string second, string third) { return first + second + third; }
    }

    internal sealed class ExceptionSlot
    {
        internal static System.Exception Value;
    }

    internal sealed class StringArrayFactory
    {
        internal static string[] Create(int length) { return new string[length]; }
    }

    internal sealed class IntArrayFactory
    {
        internal static int[] Create(int length) { return new int[length]; }
    }

    internal sealed class ByteArrayLength
    {
        /// <summary>
        /// The array must be non-null, or reading Length throws NullReferenceException; the
        /// non-negative length always fits in nuint.
        /// </summary>
        internal static nuint Get(byte[] values) { return (nuint)values.Length; }
    }

    internal sealed class StringArrayLength
    {
        /// <summary>
        /// The same rules apply as for ByteArrayLength.
        /// </summary>
        internal static nuint Get(string[] values) { return (nuint)values.Length; }
    }

    internal sealed class CharArrayFactory
    {
        internal static char[] Create(int length) { return new char[length]; }
    }

    internal sealed class StringSlot
    {
        internal static string Value;
    }

    internal sealed class ProcessInfoSlot
    {
        /// <summary>
        /// As with the other slots, this holds a single value shared by all callers, so a new
        /// assignment replaces whatever was stored before.
        /// </summary>
        internal static ProcessInfo Value;
    }

    internal sealed class XNameConversion
    {
        /// <summary>
        /// The implicit conversion returns null for a null string and parses "{namespace}local"
        /// into a namespace and a local name; a plain name gets no namespace.
        /// </summary>
        internal static System.Xml.Linq.XName Convert(string name) { return (System.Xml.Linq.XName)name; }
    }
}

#pragma warning restore CS1591
