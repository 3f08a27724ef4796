/*
 * Casts an object to Bitmap; null passes through, and any other type throws InvalidCastException.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class BitmapConverter
    {
        internal static System.Drawing.Bitmap Convert(object value)
        {
            return (System.Drawing.Bitmap)value;
        }
    }
}
