/*
 * Declares an internal sealed class holding a single static EventArgs field.
 */
using System;

namespace SyroNor.DirectoryMonitor.Common
{
    internal sealed class ToolbarLayout
    {
        /// <summary>
        /// Shared across the assembly; it is null until assigned.
        /// </summary>
        internal static System.EventArgs idDisposed;
    }
}
