using System;

namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Helpers {
    internal sealed class BitmapCaster {
        internal static System.Drawing.Bitmap Cast(object value) {
            return (System.Drawing.Bitmap)value;
        }
    }

    internal sealed class SettingsViewTypeHandle {
        internal static System.RuntimeTypeHandle Get() {
            return typeof(SyroNor.DirectoryMonitor.Plugin.Sounds.UI.SoundsSettingsView).TypeHandle;
        }
    }

    internal sealed class ObjectConcatenator {
        internal static string Concat(object first, object second) {
            return string.Concat(first, second);
        }
    }

    internal sealed class PointerComparer {
        internal static bool NotEqual(System.IntPtr first, nint second) {
            return first != second;
        }
    }

    internal sealed class ByteArrayLength {
        internal static nuint Get(byte[] value) {
            return (nuint)value.Length;
        }
    }

    internal sealed class StringConcatenator {
        internal static string Concat(string first, string second) {
            return first + second;
        }
    }

    internal sealed class StringArrayFactory {
        internal static string[] Create(int length) {
            return new string[length];
        }
    }

    internal sealed class TripleStringConcatenator {
        internal static string Concat(string first, string second, string third) {
            return first + second + third;
        }
    }

    internal sealed class ByteArrayFactory {
        internal static byte[] Create(int length) {
            return new byte[length];
        }
    }

    internal sealed class TypeHolder {
        internal static System.Type Value;
    }

    internal sealed class LoopStreamHolder {
        internal static SyroNor.DirectoryMonitor.Plugin.Sounds.LoopStream Value;
    }

    internal sealed class MemoryStreamHolder {
        internal static System.IO.MemoryStream Value;
    }

    internal sealed class ExceptionHolder {
        internal static System.Exception Value;
    }

    internal sealed class SettingsViewHolder {
        internal static SyroNor.DirectoryMonitor.Plugin.Sounds.UI.SoundsSettingsView Value;
    }

    internal sealed class SoundControllerHolder {
        internal static SyroNor.DirectoryMonitor.Plugin.Sounds.SoundController Value;
    }

    internal sealed class ByteArrayHolder {
        internal static byte[] Value;
    }

    internal sealed class WavePlayerHolder {
        internal static NAudio.Wave.IWavePlayer Value;
    }

    internal sealed class WaveStreamHolder {
        internal static NAudio.Wave.WaveStream Value;
    }
}
