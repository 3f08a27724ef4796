/*
 * Checks at run time that the executing assembly carries the expected public key token and a valid
 * strong-name signature, throwing VerificationException when it does not. RebuildRegistry picks
 * the path: on a version 4 or later runtime that is not Mono it hands the expected token to
 * ClrHostVerifier.Verify, otherwise it passes the token to DeployForm. Verify first compares the
 * token bytes against the manifest token. If the assembly has a location, it then asks the runtime
 * to verify the file's signature through the CLR hosting COM interfaces: meta host, then runtime
 * info, then strong name. COM objects obtained along that chain are released in a finally block.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace SyroNor.Utility
{
  internal partial class ActivityTree
  {
    /// <summary>
    /// Flat mscoree export for signature verification; both bool parameters are marshaled as
    /// one-byte values to match the native BOOLEAN type, and pfWasVerified receives whether
    /// verification actually ran.
    /// </summary>
    [DllImport("mscoree.dll", EntryPoint = "StrongNameSignatureVerificationEx", CharSet = CharSet.Unicode)]
    internal static extern bool StrongNameSignatureVerificationEx(string pwzFilePath,
      [MarshalAs(UnmanagedType.U1)] bool fForceVerification,
      [MarshalAs(UnmanagedType.U1)] ref bool pfWasVerified);

    /// <summary>
    /// Mono exposes a Mono.Runtime type; on other runtimes Type.GetType returns null for that name,
    /// so a non-null result identifies Mono.
    /// </summary>
    private static bool IsRunningOnMono()
    {
      return Type.GetType("Mono.Runtime") != null;
    }

    /// <summary>
    /// Chooses the verification path. For example, on .NET with Environment.Version 4.0.30319.42000
    /// and not Mono, Verify runs and the method returns; Mono, or a runtime before version 4, falls
    /// through to DeployForm with the same token.
    /// </summary>
    internal static void RebuildRegistry()
    {
      // Expected public key token in Base64; Verify decodes it and compares it byte by byte with
      // the manifest token.
      string expectedToken = "aWlImAWx5vA=";
      if (Environment.Version.Major >= 4)
      {
        if (!IsRunningOnMono())
        {
          ClrHostVerifier.Verify(expectedToken);
          // Returning here keeps DeployForm from also running after a successful Verify.
          return;
        }
      }
      DeployForm(expectedToken);
    }

    /// <summary>
    /// Verifies the strong name of the executing assembly through the
    /// hosting interfaces of the .NET 4 runtime.
    /// </summary>
    private class ClrHostVerifier
    {
      /// <summary>
      /// CLSID_CLRStrongName from metahost.h
      /// </summary>
      private static Guid clrStrongNameClsid =
        new Guid("B79B0ACD-F5CD-409b-B5A5-A16244610B92");
      /// <summary>
      /// IID_ICLRStrongName from metahost.h
      /// </summary>
      private static Guid clrStrongNameIid =
        new Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D");
      /// <summary>
      /// CLSID_CLRMetaHost from metahost.h
      /// </summary>
      private static Guid clrMetaHostClsid =
        new Guid("9280188D-0E8E-4867-B30C-7FA83884E8DE");
      /// <summary>
      /// IID_ICLRMetaHost from metahost.h
      /// </summary>
      private static Guid clrMetaHostIid =
        new Guid("D332DB9E-B9B3-4125-8207-A14884F53216");
      /// <summary>
      /// IID_ICLRRuntimeInfo from metahost.h
      /// </summary>
      private static Guid clrRuntimeInfoIid =
        new Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891");

      /// <summary>
      /// Entry point of the .NET 4 hosting API; it returns an HRESULT, where 0 means success, and
      /// writes the requested interface pointer into ppInterface.
      /// </summary>
      [DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
      private static extern int CLRCreateInstance(ref Guid clsid, ref Guid riid, ref IntPtr ppInterface);

      /// <summary>
      /// Returns silently on success or throws VerificationException. An exception raised in the
      /// try block is caught and its message appended to the final exception, so callers see one
      /// exception type whatever failed; this covers a token mismatch or a Base64 format error.
      /// </summary>
      internal static void Verify(string expectedToken)
      {
        bool verified = false;
        Exception verificationError = null;

        try
        {
          // First run an inexpensive check: the public key token of the
          // executing assembly must match the expected one, otherwise
          // verification fails immediately.
          if (expectedToken != null)
          {
            // A null or empty token skips the token comparison, and the runtime signature check
            // alone then decides.
            if (expectedToken.Length > 0)
            {
              byte[] snExpectedToken = Convert.FromBase64String(expectedToken);
              if (snExpectedToken != null)
              {
                // Get the public key token from the manifest
                byte[] snManifestToken =
                  Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();

                // Compares only as many bytes as the decoded expected token holds.
                for (int i = 0; i < snExpectedToken.Length; i += 1)
                {
                  if (snExpectedToken[i] != snManifestToken[i])
                    throw new VerificationException("Public Key mistmatch");
                }
              }
            }
          }

          // Location is empty for an assembly loaded from bytes; in that case verified stays false
          // and the check below throws without calling the runtime.
          string processedName = Assembly.GetExecutingAssembly().Location;

          if (processedName == null ||
            processedName.Length == 0)
          {
            verified = false;
          }
          else if (!(verified = VerifyWithRuntime(processedName)))
          {
            // Could not verify.
            throw new VerificationException("Verification via API failed.");
          }
        }
        catch (Exception ex)
        {
          // Any exception caught here means verified was never set to true, so the check below
          // always throws and adds this message.
          verificationError = ex;
        }

        if (!verified)
        {
          string errorMessage = "Strong name validation for the assembly '" +
            Assembly.GetExecutingAssembly().GetName().FullName + 
                "'  failed. Assembly not strong-named or is tampered. ";

          if (verificationError != null)
            errorMessage += verificationError.Message;

          throw new VerificationException(errorMessage);
        }
      }

      /// <summary>
      /// Walks the hosting chain: CLRCreateInstance yields ICLRMetaHost, GetRuntime yields
      /// ICLRRuntimeInfo for the running version, and GetInterface yields ICLRStrongName. A failed
      /// HRESULT or null pointer at any step ends the chain and the method returns false.
      /// </summary>
      private static bool VerifyWithRuntime(string fileName)
      {
        IClrMetaHost clrMetaHost = null;
        IClrRuntimeInfo clrRuntimeInfo = null;
        IClrStrongName clrStrongName = null;
        try
        {
          IntPtr pInterface = IntPtr.Zero;
          int hr = CLRCreateInstance(ref clrMetaHostClsid, ref clrMetaHostIid, ref pInterface);
          if (hr == 0 && pInterface != IntPtr.Zero)
          {
            clrMetaHost = Marshal.GetObjectForIUnknown(pInterface) as IClrMetaHost;
            // The runtime callable wrapper holds its own reference, so the raw pointer's reference
            // is released right away; the same pattern repeats for each later interface.
            Marshal.Release(pInterface);

            // The runtime version is requested as "v" followed by the first
            // three parts of the running version, e.g. "v4.0.30319".
            string runtimeVersion = Environment.Version.ToString();
            // Drops the revision part, so 4.0.30319.42000 becomes v4.0.30319, the version-string
            // form GetRuntime takes.
            runtimeVersion = "v" + runtimeVersion.Substring(
              0, runtimeVersion.LastIndexOf('.'));

            pInterface = IntPtr.Zero;
            hr = clrMetaHost.GetRuntime(runtimeVersion, ref clrRuntimeInfoIid, out pInterface);
            if (hr == 0 && pInterface != IntPtr.Zero)
            {
              clrRuntimeInfo = Marshal.GetObjectForIUnknown(pInterface) as IClrRuntimeInfo;
              Marshal.Release(pInterface);

              pInterface = IntPtr.Zero;
              hr = clrRuntimeInfo.GetInterface(ref clrStrongNameClsid, ref clrStrongNameIid,
                ref pInterface);
              if (hr == 0 && pInterface != IntPtr.Zero)
              {
                clrStrongName = Marshal.GetObjectForIUnknown(pInterface) as IClrStrongName;
                Marshal.Release(pInterface);

                byte fWasVerified = 0;
                hr = clrStrongName.StrongNameSignatureVerificationEx(fileName, 1,
                  ref fWasVerified);
                // Success needs both an S_OK result and the was-verified flag set; passing 1 for
                // fForceVerification makes the check run even where verification skipping is
                // configured.
                return hr == 0 && fWasVerified != 0;
              }
            }
          }
        }
        finally
        {
          // Releases the wrappers in reverse order of acquisition; this also runs on the
          // successful return, since finally executes before control leaves the method.
          if (clrStrongName != null)
          {
            Marshal.ReleaseComObject(clrStrongName);
            clrStrongName = null;
          }
          if (clrRuntimeInfo != null)
          {
            Marshal.ReleaseComObject(clrRuntimeInfo);
            clrRuntimeInfo = null;
          }
          if (clrMetaHost != null)
          {
            Marshal.ReleaseComObject(clrMetaHost);
            clrMetaHost = null;
          }
        }
        return false;
      }

      /// <summary>
      /// Methods are declared in native vtable order; the parameterless members only hold slots, so
      /// removing or reordering any of them would shift GetRuntime to the wrong slot.
      /// </summary>
      [ComImport]
      [Guid("D332DB9E-B9B3-4125-8207-A14884F53216")]
      [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
      private interface IClrMetaHost
      {
        [PreserveSig]
        int GetRuntime(
          [In, MarshalAs(UnmanagedType.LPWStr)] string pwzVersion,
          [In] ref Guid riid,
          [Out] out IntPtr ppRuntime);
        [PreserveSig]
        int GetVersionFromFile(
          [In, MarshalAs(UnmanagedType.LPWStr)] string pwzFilePath,
          [Out] StringBuilder pwzBuffer,
          [In, Out] ref uint pcchBuffer);
        [PreserveSig]
        int EnumerateInstalledRuntimes();
        [PreserveSig]
        int EnumerateLoadedRuntimes();
        [PreserveSig]
        int RequestRuntimeLoaded();
        [PreserveSig]
        int QueryLegacyV2RuntimeBinding();
        [PreserveSig]
        int ExitProcess();
      }

      /// <summary>
      /// GetInterface is the seventh method after IUnknown, so the six placeholders declared before
      /// it must stay in place for the call to reach the right slot.
      /// </summary>
      [ComImport]
      [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
      [Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
      private interface IClrRuntimeInfo
      {
        [PreserveSig]
        int GetVersionString();
        [PreserveSig]
        int GetRuntimeDirectory();
        [PreserveSig]
        int IsLoaded();
        [PreserveSig]
        int LoadErrorString();
        [PreserveSig]
        int LoadLibrary();
        [PreserveSig]
        int GetProcAddress();
        [PreserveSig]
        int GetInterface(
          [In] ref Guid rclsid,
          [In] ref Guid riid,
          [In, Out] ref IntPtr ppUnk);
        [PreserveSig]
        int IsLoadable();
        [PreserveSig]
        int SetDefaultStartupFlags();
        [PreserveSig]
        int GetDefaultStartupFlags();
        [PreserveSig]
        int BindAsLegacyV2Runtime();
        [PreserveSig]
        int IsStarted();
      }

      /// <summary>
      /// StrongNameSignatureVerificationEx is reached only through its position: twenty placeholder
      /// methods precede it and must keep their order.
      /// </summary>
      [ComImport]
      [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
      [Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")]
      private interface IClrStrongName
      {
        [PreserveSig]
        int GetHashFromAssemblyFile();
        [PreserveSig]
        int GetHashFromAssemblyFileW();
        [PreserveSig]
        int GetHashFromBlob();
        [PreserveSig]
        int GetHashFromFile();
        [PreserveSig]
        int GetHashFromFileW();
        [PreserveSig]
        int GetHashFromHandle();
        [PreserveSig]
        int StrongNameCompareAssemblies();
        [PreserveSig]
        int StrongNameFreeBuffer();
        [PreserveSig]
        int StrongNameGetBlob();
        [PreserveSig]
        int StrongNameGetBlobFromImage();
        [PreserveSig]
        int StrongNameGetPublicKey();
        [PreserveSig]
        int StrongNameHashSize();
        [PreserveSig]
        int StrongNameKeyDelete();
        [PreserveSig]
        int StrongNameKeyGen();
        [PreserveSig]
        int StrongNameKeyGenEx();
        [PreserveSig]
        int StrongNameKeyInstall();
        [PreserveSig]
        int StrongNameSignatureGeneration();
        [PreserveSig]
        int StrongNameSignatureGenerationEx();
        [PreserveSig]
        int StrongNameSignatureSize();
        [PreserveSig]
        int StrongNameSignatureVerification();
        /// <summary>
        /// Byte parameters stand in for native BOOLEAN values, and the file name is passed as a
        /// wide string.
        /// </summary>
        [PreserveSig]
        int StrongNameSignatureVerificationEx([In, MarshalAs(UnmanagedType.LPWStr)] string pwzFileName,
          [In] byte fForceVerification,
          [In, Out] ref byte pfWasVerified);
        [PreserveSig]
        int StrongNameSignatureVerificationFromImage();
        [PreserveSig]
        int StrongNameTokenFromAssembly();
        [PreserveSig]
        int StrongNameTokenFromAssemblyEx();
        [PreserveSig]
        int StrongNameTokenFromPublicKey();
      }
    }
  }
}
