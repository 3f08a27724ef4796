/*
 * Holds one static Type, shared by all callers and null until assigned.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class SharedType {
	internal static Type Value;
}
}
