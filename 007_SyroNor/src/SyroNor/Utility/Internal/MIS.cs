/*
 * Declares P/Invoke bindings to the advapi32 CryptoAPI functions, and the constants they take, for
 * checking a DSS signature over a SHA-1 hash with an imported public key. CryptoAPI needs the
 * calls in order: acquire a context, import the key blob, create the hash, set or read its value,
 * verify, then destroy the hash and key and release the context. Every binding returns false on
 * failure, with the error left for Marshal.GetLastWin32Error.
 */
using System;
using System.Runtime.InteropServices;

namespace SyroNor.Utility.Internal
{
    internal static class NativeCryptoMethods
    {
        /// <summary>
        /// The type and version bytes that open the BLOBHEADER at the start of a key blob passed to
        /// CryptImportKey.
        /// </summary>
        public const byte PublicKeyBlob = 6;
        public const byte CurrentBlobVersion = 2;
        public const short Reserved = 0;
        /// <summary>
        /// CALG_DSS_SIGN is placed in the blob header's key-algorithm field. CALG_SHA1 goes to
        /// CryptCreateHash.
        /// </summary>
        public const Int32 CalgDssSign = 8704;
        public const Int32 CalgSha1 = 32772;
        /// <summary>
        /// Parameter IDs for the hash-parameter calls: the hash value and its size in bytes.
        /// </summary>
        public const Int32 HashValueParam = 2;
        public const Int32 HashSizeParam = 4;
        /// <summary>
        /// The flag is 0xF0000000, which does not fit in a signed Int32, so it is written as the
        /// negative equivalent. It opens a context that needs no key container.
        /// </summary>
        public const Int32 CryptVerifyContext = -268435456;
        public const Int32 ProvDssDh = 13;
        /// <summary>
        /// The magic field of the DSS public-key structure that follows the blob header.
        /// </summary>
        public const Int32 DssPublicKeyMagic = 827544388;

        /// <summary>
        /// CharSet.Auto binds the container and provider strings to the Unicode entry point on
        /// current Windows.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CryptAcquireContext", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool CryptAcquireContext(ref IntPtr providerHandle, string container, string provider, Int32 providerType, Int32 flags);
        [DllImport("advapi32.dll", EntryPoint = "CryptImportKey", SetLastError = true)]
        public static extern bool CryptImportKey(IntPtr providerHandle, byte[] keyData, Int32 keyDataLength, IntPtr publicKeyHandle, Int32 flags, ref IntPtr keyHandle);
        [DllImport("advapi32.dll", EntryPoint = "CryptCreateHash", SetLastError = true)]
        public static extern bool CryptCreateHash(IntPtr providerHandle, Int32 algorithmId, IntPtr keyHandle, Int32 flags, ref IntPtr hashHandle);
        /// <summary>
        /// Because data is a single ref Int32, this binding can only read four-byte values such as
        /// HP_HASHSIZE, not the hash bytes.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CryptGetHashParam", SetLastError = true)]
        public static extern bool CryptGetHashParam(IntPtr hashHandle, Int32 parameter, ref Int32 data, ref Int32 dataLength, Int32 flags);
        [DllImport("advapi32.dll", EntryPoint = "CryptSetHashParam", SetLastError = true)]
        public static extern bool CryptSetHashParam(IntPtr hashHandle, Int32 parameter, byte[] data, Int32 flags);
        [DllImport("advapi32.dll", EntryPoint = "CryptVerifySignature", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool CryptVerifySignature(IntPtr hashHandle, byte[] signature, Int32 signatureLength, IntPtr publicKeyHandle, String description, Int32 flags);
        /// <summary>
        /// Destroy the hash and key handles before releasing the provider context that owns them.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CryptDestroyHash", SetLastError = true)]
        public static extern bool CryptDestroyHash(IntPtr hashHandle);
        [DllImport("advapi32.dll", EntryPoint = "CryptDestroyKey", SetLastError = true)]
        public static extern bool CryptDestroyKey(IntPtr keyHandle);
        [DllImport("advapi32.dll", EntryPoint = "CryptReleaseContext", SetLastError = true)]
        public static extern bool CryptReleaseContext(IntPtr providerHandle, Int32 flags);
    }
    /// <summary>
    /// Sealed class. No initializer or constructor assigns its static readonly Instance, so it
    /// reads as null.
    /// </summary>
    internal sealed class Singleton162
    {
        protected internal static readonly Singleton162 Instance;
    }
}
