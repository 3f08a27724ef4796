/*
 * Declares P/Invoke bindings to the Windows CryptoAPI in advapi32.dll, with the constants they
 * take. Together they cover verifying a signature: acquire a provider context, import a public key
 * blob, create a hash, set or read its value, verify the signature, then destroy the hash and the
 * key and release the context. Every binding sets SetLastError, so when a call returns false,
 * Marshal.GetLastWin32Error gives the cause.
 */
using System;
using System.Runtime.InteropServices;
namespace A
{
    using System.Security;
    using System.Security.Permissions;
    using System.Runtime.Versioning;
    using System.Runtime.CompilerServices;
    internal static class NativeMethods
    {
        /// <summary>
        /// Header fields of a PUBLICKEYBLOB that CryptImportKey reads: the blob type, the version
        /// and the reserved word.
        /// </summary>
        public const byte PublicKeyBlob = 6;
        public const byte CurrentBlobVersion = 2;
        public const short Reserved = 0;
        /// <summary>
        /// Algorithm identifiers for a DSS signature and a SHA-1 hash.
        /// </summary>
        public const int CalgDssSign = 8704;
        public const int CalgSha1 = 32772;
        /// <summary>
        /// Parameter ids for the hash-parameter calls: HashValueParam reads or sets the digest
        /// bytes, and HashSizeParam reads the digest length.
        /// </summary>
        public const int HashValueParam = 2;
        public const int HashSizeParam = 4;
        /// <summary>
        /// Asks CryptAcquireContext for a context without a key container, so container may be
        /// null.
        /// </summary>
        public const int VerifyContext = -268435456;
        public const int ProviderDssDh = 13;
        public const int DssMagic = 827544388;
        [DllImport("advapi32.dll", EntryPoint="CryptAcquireContext", CharSet=CharSet.Auto, SetLastError=true)]
        public extern static bool CryptAcquireContext(ref IntPtr provider, string container, string providerName, int providerType, int flags);
        [DllImport("advapi32.dll", EntryPoint="CryptImportKey", SetLastError=true)]
        public extern static bool CryptImportKey(IntPtr provider, byte[] keyData, int keyLength, IntPtr publicKey, int flags, ref IntPtr key);
        [DllImport("advapi32.dll", EntryPoint="CryptCreateHash", SetLastError=true)]
        public extern static bool CryptCreateHash(IntPtr provider, int algorithm, IntPtr key, int flags, ref IntPtr hash);
        [DllImport("advapi32.dll", EntryPoint="CryptGetHashParam", SetLastError=true)]
        public extern static bool CryptGetHashParam(IntPtr hash, int parameter, ref int data, ref int dataLength, int flags);
        [DllImport("advapi32.dll", EntryPoint="CryptSetHashParam", SetLastError=true)]
        public extern static bool CryptSetHashParam(IntPtr hash, int parameter, byte[] data, int flags);
        [DllImport("advapi32.dll", EntryPoint="CryptVerifySignature", CharSet=CharSet.Auto, SetLastError=true)]
        public extern static bool CryptVerifySignature(IntPtr hash, byte[] signature, int signatureLength, IntPtr publicKey, string description, int flags);
        [DllImport("advapi32.dll", EntryPoint="CryptDestroyHash", SetLastError=true)]
        public extern static bool CryptDestroyHash(IntPtr hash);
        [DllImport("advapi32.dll", EntryPoint="CryptDestroyKey", SetLastError=true)]
        public extern static bool CryptDestroyKey(IntPtr key);
        [DllImport("advapi32.dll", EntryPoint="CryptReleaseContext", SetLastError=true)]
        public extern static bool CryptReleaseContext(IntPtr provider, int flags);
    }
}
