/*
 * Returns the count of X509ChainStatus entries as UIntPtr, where zero means an empty status array;
 * a null array throws.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class ChainStatusArrayLength {
        internal static UIntPtr Length(X509ChainStatus[] array) {
            return (UIntPtr)array.Length;
        }
    }
}
