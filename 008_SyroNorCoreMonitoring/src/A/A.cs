/*
 * Declares small sealed internal holder classes. Each exposes one static member that other code
 * uses to store shared values, convert objects, build arrays or read type handles. Static fields
 * named Y are mutable, process-wide slots with no locking; they start as null and keep whatever
 * value a caller last wrote. Static methods named Y are stateless one-liners: the "as" conversions
 * return null on a type mismatch, while the direct casts throw InvalidCastException. The lowercase
 * readonly fields are typed as their own class and read as null, since none of those classes has
 * an initializer or static constructor.
 */
using System;
using System.IO;
using System.Timers;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Linq;
using System.Reflection;
using System.ComponentModel.Composition;
using System.Threading;
using System.ServiceModel;
using System.Xml.Serialization;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;

#pragma warning disable 1591

namespace A {
	internal sealed class KDC {
		
		/// <summary>
		/// Returns the argument typed as JC, or null when it is null or of another type, so callers
		/// test for null rather than catch an exception.
		/// </summary>
		internal static JC Y(object e) {
			return e as JC;
		}
	}
	
	internal sealed class ZDC {
		
		/// <summary>
		/// Shared slot that starts as null and is replaced by any assignment; with no locking or
		/// volatile access, readers on other threads get no ordering guarantee.
		/// </summary>
		internal static JC Y;
	}
	
	internal sealed class LDC {
		
		internal static IP Y;
	}
	
	internal sealed class VDC {
		
		internal static PP Y;
	}
	
	internal sealed class ADC {
		
		/// <summary>
		/// Holds a reference to one list, not a copy, so every reader sees changes made through any
		/// alias, and List&lt;T&gt; does not support concurrent writers.
		/// </summary>
		internal static System.Collections.Generic.List<JD.ED> Y;
	}
	
	internal sealed class NPC {
		
		internal static System.Collections.Generic.List<JD.GD> Y;
	}
	
	internal sealed class LPC {
		
		internal static System.Collections.Generic.List<JD.AD> Y;
	}
	
	internal sealed class FYC {
		
		/// <summary>
		/// Readonly and never assigned in this class, so reading it yields null.
		/// </summary>
		protected internal static readonly FYC nf;
	}
	
	internal sealed class WYC {
		
		internal static readonly WYC acn;
	}
	
	internal sealed class PYC {
		
		internal static readonly PYC wi;
	}
	
	internal sealed class YYC {
		
		protected internal static readonly YYC aei;
	}
	
	internal sealed class MYC {
		
		protected internal static readonly MYC tq;
	}
	
	internal sealed class AYC {
		
		internal static readonly AYC iu;
	}
	
	internal sealed class QYC {
		
		internal static readonly QYC xf;
	}
	
	internal sealed class NYC {
		
		protected internal static readonly NYC uo;
	}
	
	internal sealed class ZYC {
		
		protected internal static readonly ZYC afg;
	}
	
	internal sealed class XYC {
		
		protected internal static readonly XYC adk;
	}
	
	internal sealed class JYC {
		
		protected internal static readonly JYC qz;
	}
	
	internal sealed class BYC {
		
		internal static readonly BYC jr;
	}
	
	internal sealed class DYC {
		
		protected internal static readonly DYC ll;
	}
	
	internal sealed class SYC {
		
		protected internal static readonly SYC za;
	}
	
	internal sealed class HYC {
		
		internal static readonly HYC pd;
	}
	
	internal sealed class IYC {
		
		internal static readonly IYC qb;
	}
	
	internal sealed class GYC {
		
		protected internal static readonly GYC od;
	}
	
	internal sealed class TYC {
		
		protected internal static readonly TYC zx;
	}
	
	internal sealed class UYC {
		
		protected internal static readonly UYC aat;
	}
	
	internal sealed class VYC {
		
		protected internal static readonly VYC abq;
	}
	
	internal sealed class EYC {
		
		protected internal static readonly EYC mj;
	}
	
	internal sealed class KYC {
		
		internal static readonly KYC rw;
	}
	
	internal sealed class LYC {
		
		internal static readonly LYC st;
	}
	
	internal sealed class RYC {
		
		protected internal static readonly RYC yd;
	}
	
	internal sealed class OYC {
		
		protected internal static readonly OYC vl;
	}
	
	internal sealed class CYC {
		
		protected internal static readonly CYC ko;
	}
	
	internal sealed class JPC {
		
		internal static Alphaleonis.Win32.Filesystem.FileSystemInfo Y;
	}
	
	internal sealed class GPC {
		
		internal static System.Collections.Generic.IEnumerable<Alphaleonis.Win32.Filesystem.FileInfo> Y;
	}
	
	internal sealed class XPC {
		
		internal static Alphaleonis.Win32.Network.DriveConnection Y;
	}
	
	internal sealed class SPC {
		
		/// <summary>
		/// Yields null instead of throwing on a mismatch; a ManagementObject passes through because
		/// it derives from ManagementBaseObject.
		/// </summary>
		internal static System.Management.ManagementBaseObject Y(object e) {
			return e as System.Management.ManagementBaseObject;
		}
	}
	
	internal sealed class PPC {
		
		/// <summary>
		/// Delegate slot that stays null until assigned, so invoking it unassigned throws
		/// NullReferenceException.
		/// </summary>
		internal static System.Func<System.Management.ManagementObject, bool> Y;
	}
	
	internal sealed class DPC {
		
		internal static System.Management.ManagementEventWatcher Y;
	}
	
	internal sealed class YPC {
		
		internal static System.Management.EventArrivedEventHandler Y;
	}
	
	internal sealed class CPC {
		
		/// <summary>
		/// Each Set on an AutoResetEvent releases one waiting thread and then resets the event by
		/// itself.
		/// </summary>
		internal static System.Threading.AutoResetEvent Y;
	}
	
	internal sealed class MPC {
		
		internal static System.Exception Y;
	}
	
	internal sealed class ZPC {
		
		internal static SyroNor.Core.Plugin.UserInformation Y;
	}
	
	internal sealed class QPC {
		
		internal static System.Type Y;
	}
	
	internal sealed class RPC {
		
		internal static System.IO.MemoryStream Y;
	}
	
	internal sealed class VPC {
		
		internal static System.Predicate<JD.GD> Y;
	}
	
	internal sealed class WPC {
		
		internal static System.Predicate<JD.AD> Y;
	}
	
	internal sealed class YFC {
		
		/// <summary>
		/// Returns the handle for object on every call; Type.GetTypeFromHandle turns it back into a
		/// Type.
		/// </summary>
		internal static System.RuntimeTypeHandle Y() {
			return typeof(object).TypeHandle;
		}
	}
	
	internal sealed class DFC {
		
		internal static System.RuntimeTypeHandle Y() {
			return typeof(System.MulticastDelegate).TypeHandle;
		}
	}
	
	internal sealed class EFC {
		
		internal static System.RuntimeTypeHandle Y() {
			return typeof(System.Reflection.Emit.OpCodes).TypeHandle;
		}
	}
	
	internal sealed class TDC {
		
		internal static System.RuntimeTypeHandle Y() {
			return typeof(System.Security.Principal.NTAccount).TypeHandle;
		}
	}
	
	internal sealed class OPC {
		
		internal static System.Func<Alphaleonis.Win32.Filesystem.FileInfo, bool> Y;
	}
	
	internal sealed class IPC {
		
		internal static System.Func<JD.GD, bool> Y;
	}
	
	internal sealed class ZFC {
		
		internal static System.Type[] Y;
	}
	
	internal sealed class EPC {
		
		internal static string[] Y;
	}
	
	internal sealed class WFC {
		
		internal static System.Reflection.ConstructorInfo Y(object e) {
			return e as System.Reflection.ConstructorInfo;
		}
	}
	
	internal sealed class NFC {
		
		internal static System.Reflection.FieldInfo Y(object e) {
			return e as System.Reflection.FieldInfo;
		}
	}
	
	internal sealed class VFC {
		
		internal static System.Type Y(object e) {
			return e as System.Type;
		}
	}
	
	internal sealed class LFC {
		
		internal static System.Reflection.MethodBase Y(object e) {
			return e as System.Reflection.MethodBase;
		}
	}
	
	internal sealed class FFC {
		
		internal static System.Reflection.MethodBase Y(object e) {
			// Unlike LFC.Y, this direct cast throws InvalidCastException on a mismatch, while a
			// null argument still comes back as null.
			return (System.Reflection.MethodBase)e;
		}
	}
	
	internal sealed class PFC {
		
		internal static System.Reflection.ConstructorInfo Y(object e) {
			return (System.Reflection.ConstructorInfo)e;
		}
	}
	
	internal sealed class KFC {
		
		internal static System.Reflection.Emit.DynamicMethod Y;
	}
	
	internal sealed class OFC {
		
		internal static System.Reflection.Emit.OpCode[] Y(int e) {
			// Builds an array of e default OpCode values: zero gives an empty array and a negative
			// e throws OverflowException.
			return new System.Reflection.Emit.OpCode[e];
		}
	}
	
	internal sealed class IFC {
		
		internal static string Y(object e, object @as) {
			// String.Concat with object arguments calls ToString on each and treats null as empty,
			// so Y(null, 5) returns "5".
			return String.Concat(e, @as);
		}
	}
	
	internal sealed class KPC {
		
		internal static nuint Y(int[] e) {
			// Length is never negative, so widening it to nuint keeps the exact value, e.g. a
			// three-element array gives 3; a null array throws NullReferenceException.
			return (nuint)e.Length;
		}
	}
	
	internal sealed class UPC {
		
		internal static nuint Y(System.Reflection.ParameterInfo[] e) {
			return (nuint)e.Length;
		}
	}
	
	internal sealed class DDC {
		
		internal static nuint Y(string[] e) {
			return (nuint)e.Length;
		}
	}
	
	internal sealed class CFC {
		
		internal static nuint Y(System.Reflection.FieldInfo[] e) {
			return (nuint)e.Length;
		}
	}
	
	internal sealed class BPC {
		
		internal static System.Type[] Y(int e) {
			// New arrays hold null in every slot until filled; a negative size throws
			// OverflowException.
			return new System.Type[e];
		}
	}
	
	internal sealed class HDC {
		
		internal static string[] Y(int e) {
			return new string[e];
		}
	}
	
	internal sealed class FPC {
		
		internal static int[] Y(int e) {
			return new int[e];
		}
	}
	
	internal sealed class MDC {
		
		internal static void Y(ref System.DateTime e) {
			// Writes default(DateTime), equal to DateTime.MinValue, into the caller's own variable
			// through the ref parameter.
			e = default(DateTime);
		}
	}
	
	internal sealed class BDC {
		
		internal static string[] Y(object e) {
			return e as string[];
		}
	}
	
	internal sealed class JDC {
		
		internal static EventHandler<SyroNor.Core.Plugin.MonitoringEventArgs> Y(object e) {
			// Direct cast: a delegate of any other type throws InvalidCastException, while null
			// passes through as null.
			return (EventHandler<SyroNor.Core.Plugin.MonitoringEventArgs>)e;
		}
	}
	
	internal sealed class SDC {
		
		internal static EventHandler<SyroNor.Core.Plugin.PluginErrorEventArgs> Y(object e) {
			return (EventHandler<SyroNor.Core.Plugin.PluginErrorEventArgs>)e;
		}
	}
	
	internal sealed class YDC {
		
		internal static Action Y;
	}
	
	internal sealed class RDC {
		
		internal static ElapsedEventHandler Y;
	}
	
	internal sealed class NDC {
		
		/// <summary>
		/// Cancelling the source stored here signals every token that was taken from it.
		/// </summary>
		internal static CancellationTokenSource Y;
	}
	
	internal sealed class IDC {
		
		/// <summary>
		/// System.Timers.Timer raises Elapsed on thread-pool threads, so a handler may run at the
		/// same time as other code reading these slots.
		/// </summary>
		internal static System.Timers.Timer Y;
	}
	
	internal sealed class ODC {
		
		internal static FileSystemWatcher Y;
	}
	
	internal sealed class HPC {
		
		internal static ICollection<SyroNor.Core.Monitoring.Snapshot.StaticFileInfo> Y(object e) {
			return e as ICollection<SyroNor.Core.Monitoring.Snapshot.StaticFileInfo>;
		}
	}
	
	internal sealed class APC {
		
		internal static IEnumerable<SyroNor.Core.Monitoring.Snapshot.StaticFileInfo> Y;
	}
	
	internal sealed class EDC {
		
		internal static SyroNor.Core.Monitoring.EventLogUserDetection Y;
	}
	
	internal sealed class QDC {
		
		internal static SecurityIdentifier Y;
	}
	
	internal sealed class XFC {
		
		internal static string Y(string e, string @as, string by, string @do) {
			// Joins the four strings in order; with + a null part adds nothing, so Y("a", null,
			// "b", "c") gives "abc".
			return e + @as + by + @do;
		}
	}
	
	internal sealed class FDC {
		
		internal static InternalBufferOverflowException Y(object e) {
			// FileSystemWatcher reports this exception through its Error event when its internal
			// buffer overflows; any other object maps to null here.
			return e as InternalBufferOverflowException;
		}
	}
	
	internal sealed class PDC {
		
		internal static object Y;
	}
	
	internal sealed class WDC {
		
		/// <summary>
		/// Stores only the dictionary reference, so entries added through another alias show up
		/// here too.
		/// </summary>
		internal static IDictionary<string, object> Y;
	}
	
	internal sealed class UDC {
		
		internal static FileSystemAuditRule Y(object e) {
			// Direct cast: an access rule or any other non-audit rule object throws
			// InvalidCastException.
			return (FileSystemAuditRule)e;
		}
	}
	
	internal sealed class GDC {
		
		internal static IEnumerable<SyroNor.Core.Plugin.Contracts.IMonitoringPlugin> Y;
	}
	
	internal sealed class XDC {
		
		internal static Func<SyroNor.Core.Plugin.Contracts.IMonitoringPlugin, bool> Y;
	}
	
	internal sealed class TPC {
		
		internal static MethodInfo Y(object e) {
			// Unlike the "as" helpers, a non-MethodInfo argument such as a ConstructorInfo throws
			// InvalidCastException here.
			return (MethodInfo)e;
		}
	}
	
	internal sealed class CDC {
		
		/// <summary>
		/// Holds a single event-args instance shared by all readers until it is overwritten.
		/// </summary>
		internal static SyroNor.Core.Plugin.MonitoringEventArgs Y;
	}
}
