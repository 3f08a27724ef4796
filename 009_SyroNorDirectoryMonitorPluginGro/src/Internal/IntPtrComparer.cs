/*
 * Returns true when the two pointer values differ, false when they match.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class IntPtrComparer {
	internal static bool NotEqual(IntPtr left, IntPtr right) {
		return left != right;
	}
}
}
