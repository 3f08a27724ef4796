/*
 * Tests whether one DateTime precedes another by comparing ticks only, ignoring DateTimeKind.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class DateTimeLessThan {
        internal static bool Compare(DateTime left, DateTime right) {
            return left < right;
        }
    }
}
