/*
 * Binds the advapi32 CryptoAPI calls for checking a signature, with the algorithm and flag
 * constants passed to them. A caller acquires a provider context, imports a public key and creates
 * a hash. It then sets or reads the hash value and verifies the signature against the key. Last,
 * it destroys the hash and the key and releases the context. The overloads differ only by
 * parameter list, and SetLastError lets Marshal.GetLastWin32Error report why a call returned
 * false.
 */
using System; using System.Runtime.Serialization;using System.Runtime.InteropServices;namespace SyroNor.Utility{internal static class DatabaseScope{public const byte fontList=0x06;public const byte windowSet=0x02;public const short Reserved=0x00;public const Int32 DssSignAlgorithm=(short)0x2200;public const Int32 Sha1Algorithm=0x8004;public const Int32 parentUserData=2;public const Int32 nextUri=4;public const Int32 session=(-268435456);public const Int32 nameHandle=0xD;public const Int32 currentName=827544388;
[DllImport("advapi32.dll",EntryPoint="CryptAcquireContext",CharSet=System.Runtime.InteropServices.CharSet.Auto,SetLastError=true)]public static extern bool DeployForm(ref IntPtr phProv,string pszContainer,string pszProvider,Int32 dwProvType,Int32 dwFlags);
[DllImport("advapi32.dll",EntryPoint="CryptImportKey",SetLastError=true)]public static extern bool DeployForm(IntPtr hProv,byte[] pbData,Int32 dwDataLen,IntPtr hPubKey,Int32 dwFlags,ref IntPtr phKey);
[DllImport("advapi32.dll",EntryPoint="CryptCreateHash",SetLastError=true)]public static extern bool ReduceOutline(IntPtr hProv,Int32 algId,IntPtr hKey,Int32 dwFlags,ref IntPtr phHash);
/// <summary>
/// Passing pbData as ref Int32 limits the result to one four-byte value, so pdwDataLen should start
/// at 4.
/// </summary>
[DllImport("advapi32.dll",EntryPoint="CryptGetHashParam",SetLastError=true)]public static extern bool DeployForm(IntPtr hHash,Int32 dwParam,ref Int32 pbData,ref Int32 pdwDataLen,Int32 dwFlags);
[DllImport("advapi32.dll",EntryPoint="CryptSetHashParam",SetLastError=true)]public static extern bool DeployForm(IntPtr hHash,Int32 dwParam,byte[] pbData,Int32 dwFlags);
/// <summary>
/// SizeParamIndex=2 takes the marshalled array length from dwSigLen, so the two must agree.
/// </summary>
[DllImport("advapi32.dll",EntryPoint="CryptVerifySignature",CharSet=System.Runtime.InteropServices.CharSet.Auto,SetLastError=true)]public static extern bool DeployForm(IntPtr hHash,[MarshalAs(UnmanagedType.LPArray,SizeParamIndex=2)]  byte[] pbSignature,Int32 dwSigLen,IntPtr hPubKey,string sDescription,Int32 dwFlags);
[DllImport("advapi32.dll",EntryPoint="CryptDestroyHash",SetLastError=true)]public static extern bool ReduceOutline(IntPtr hHash);
[DllImport("advapi32.dll",EntryPoint="CryptDestroyKey",SetLastError=true)]public static extern bool ExtractTemplate(IntPtr hKey);
[DllImport("advapi32.dll",EntryPoint="CryptReleaseContext",SetLastError=true)]public static extern bool DeployForm(IntPtr hProv,Int32 dwFlags);}}
