using System;
using System.Runtime.InteropServices;
using System.Security;

namespace SyroNor.Utility {
    /// <summary>
    /// Win32 crypto imports. Several share a C# name, and EntryPoint chooses the native function,
    /// so the argument list decides which call runs.
    /// </summary>
    internal static class ToolbarStack {
        public const byte timerInitialized = 6;
        public const byte optionsSet = 2;
        public const short s = 0;
        public const int t = 8704;
        public const int u = 32772;
        public const int cancelPosition = 2;
        public const int parentLog = 4;
        public const int childManager = -268435456;
        public const int nameLength = 13;
        public const int rootData = 827544388;
        /// <summary>
        /// CharSet.Auto binds to the wide-character export on Windows NT. The provider handle is
        /// written through ref and must later be released.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CryptAcquireContext", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GenerateCondition(ref IntPtr provider, string container, string providerName, int providerType, int flags);
        /// <summary>
        /// keyBlobLength must equal the number of bytes used in keyBlob. The handle returned in key
        /// must be freed with EnableStream.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CryptImportKey", SetLastError = true)]
        public static extern bool GenerateCondition(IntPtr provider, byte[] keyBlob, int keyBlobLength, IntPtr publicKey, int flags, ref IntPtr key);
        [DllImport("advapi32.dll", EntryPoint = "CryptCreateHash", SetLastError = true)]
        public static extern bool DetachAddin(IntPtr provider, int algorithm, IntPtr key, int flags, ref IntPtr hash);
        /// <summary>
        /// dataLength goes in as the buffer size and comes back as the bytes written.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CryptGetHashParam", SetLastError = true)]
        public static extern bool GenerateCondition(IntPtr hash, int parameter, ref int data, ref int dataLength, int flags);
        [DllImport("advapi32.dll", EntryPoint = "CryptSetHashParam", SetLastError = true)]
        public static extern bool GenerateCondition(IntPtr hash, int parameter, byte[] data, int flags);
        /// <summary>
        /// The hash must already hold the data before this check. A false return means either no
        /// match or an error, so read the last Win32 error to tell which.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CryptVerifySignature", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GenerateCondition(IntPtr hash, byte[] signature, int signatureLength, IntPtr publicKey, string description, int flags);
        [DllImport("advapi32.dll", EntryPoint = "CryptDestroyHash", SetLastError = true)]
        public static extern bool DetachAddin(IntPtr hash);
        [DllImport("advapi32.dll", EntryPoint = "CryptDestroyKey", SetLastError = true)]
        public static extern bool EnableStream(IntPtr key);
        /// <summary>
        /// Release the context last, after the hash and key handles it produced have been
        /// destroyed.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CryptReleaseContext", SetLastError = true)]
        public static extern bool GenerateCondition(IntPtr provider, int flags);
    }
}
