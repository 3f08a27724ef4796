/*
 * Checks that the running assembly is strong-named and untampered, and throws if it is not.
 * VerifyStrongName picks a path by runtime: before CLR 4, or on Mono, it passes the expected
 * Base64 token to VerifyStrongNameLegacy; otherwise it uses ClrStrongNameVerifier. That verifier
 * first compares the token with the executing assembly's public key token. It then asks the CLR
 * hosting COM interfaces for the file signature check, going from ICLRMetaHost to ICLRRuntimeInfo
 * to ICLRStrongName. Any failure along the way becomes one exception whose message names the
 * assembly.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;

namespace DebugDetection
{
    internal sealed partial class StrongNameChecker 
    {
        /// <summary>
        /// Declares the mscoree.dll export directly; both flags are marshalled as one-byte values
        /// (U1), not the default four-byte Win32 BOOL.
        /// </summary>
        [DllImport("mscoree.dll", EntryPoint = "StrongNameSignatureVerificationEx", CharSet = CharSet.Unicode)]
        internal static extern bool StrongNameSignatureVerificationEx(string filePath, [MarshalAs(UnmanagedType.U1)] bool forceVerification, [MarshalAs(UnmanagedType.U1)]ref bool wasVerified);                

        /// <summary>
        /// Returns true only when the Mono.Runtime type can be resolved, which is how a Mono host
        /// is told apart from the Microsoft CLR here.
        /// </summary>
        private static bool IsMonoRuntime()
        {
            return Type.GetType("Mono.Runtime") != null;
        }

        /// <summary>
        /// Throws on failure and returns normally on success, so callers treat a normal return as a
        /// passed check.
        /// </summary>
        internal static void VerifyStrongName()
        {
			// Base64 text of the expected public key token; Verify decodes it and compares it with
			// the token of the executing assembly.
			var keyToken = "aWlImAWx5vA=";
            // Runtimes with major version below 4 are sent to the legacy path, because the
            // CLRCreateInstance hosting API used by ClrStrongNameVerifier is reached only on the
            // other branch.
            if (Environment.Version.Major < 4)
            {
                VerifyStrongNameLegacy(keyToken);
                return;
            }

            // Mono also takes the legacy path, since the COM hosting interfaces below are looked
            // up in mscoree.dll.
            if (IsMonoRuntime())
            {
                VerifyStrongNameLegacy(keyToken);
                return;
            }

            // Reached only on a non-Mono runtime with major version 4 or higher.
            ClrStrongNameVerifier.Verify(keyToken);
        }
        
        /// <summary>
        /// Wraps the CLR 4 hosting interfaces needed to reach the strong-name verification call,
        /// plus the GUIDs used to request them.
        /// </summary>
        private sealed class ClrStrongNameVerifier
        {
            /// <summary>
            /// In a ComImport interface the declaration order fixes the vtable slot of each method,
            /// so members must stay in this order; parameterless entries only hold their slot and
            /// are never called here.
            /// </summary>
            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("D332DB9E-B9B3-4125-8207-A14884F53216")]
            private interface ICLRMetaHost
            {
                [PreserveSig]
                int GetRuntime(String version, ref Guid interfaceId, out IntPtr runtime);

                [PreserveSig]
                int GetVersionFromFile(String filePath,
                                       StringBuilder buffer,
                                       ref uint bufferLength);

                [PreserveSig]
                int EnumerateInstalledRuntimes();

                [PreserveSig]
                int EnumerateLoadedRuntimes();

                [PreserveSig]
                int RequestRuntimeLoadedNotification();

                [PreserveSig]
                int QueryLegacyV2RuntimeBinding();

                [PreserveSig]
                int ExitProcess();
            }

            /// <summary>
            /// Only GetInterface is called, so it is the only method with real parameters; its slot
            /// position depends on all the entries above it.
            /// </summary>
            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
            private interface ICLRRuntimeInfo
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
                int GetInterface(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);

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
            /// The one method that is called is StrongNameSignatureVerificationEx; the entries
            /// before it keep it at the right vtable offset.
            /// </summary>
            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")]
            private interface ICLRStrongName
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
                /// Byte parameters match the one-byte boolean flags of the native call; a nonzero
                /// HRESULT means the call itself failed, separate from whether the signature
                /// verified.
                /// </summary>
                [PreserveSig]
                int StrongNameSignatureVerificationEx(String filePath, Byte forceVerification, ref Byte wasVerified);

                [PreserveSig]
                int StrongNameSignatureVerificationFromImage();

                [PreserveSig]
                int StrongNameTokenFromAssembly();

                [PreserveSig]
                int StrongNameTokenFromAssemblyEx();

                [PreserveSig]
                int StrongNameTokenFromPublicKey();
            }

            /// <summary>
            /// Creates the ICLRMetaHost entry object from a class id and interface id; returns an
            /// HRESULT and writes the raw interface pointer into instance.
            /// </summary>
            [DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
            private static extern int CLRCreateInstance(ref Guid classId,
                                                ref Guid interfaceId,
                                                ref IntPtr instance);

            /// <summary>
            /// These GUIDs are plain static fields rather than readonly because they are passed by
            /// ref to the native and COM calls, which a readonly field would not allow outside the
            /// constructor.
            /// </summary>
            private static Guid clrStrongNameClassId;
            private static Guid clrStrongNameInterfaceId;
            private static Guid clrMetaHostClassId;
            private static Guid clrMetaHostInterfaceId;
            private static Guid clrRuntimeInfoInterfaceId;

            /// <summary>
            /// Fills in the class and interface ids once, before Verify first runs; the two
            /// interface ids equal the Guid attributes on ICLRStrongName and ICLRMetaHost.
            /// </summary>
            static ClrStrongNameVerifier()
            {
                clrStrongNameClassId = new Guid(0xB79B0ACD,
                                                    0xF5CD,
                                                    0x409b,
                                                    0xB5,
                                                    0xA5,
                                                    0xA1,
                                                    0x62,
                                                    0x44,
                                                    0x61,
                                                    0x0B,
                                                    0x92);

                clrStrongNameInterfaceId = new Guid(0x9FD93CCF,
                                                    0x3280,
                                                    0x4391,
                                                    0xB3,
                                                    0xA9,
                                                    0x96,
                                                    0xE1,
                                                    0xCD,
                                                    0xE7,
                                                    0x7C,
                                                    0x8D);

                clrMetaHostClassId = new Guid(0x9280188D,
                                                    0x0E8E,
                                                    0x4867,
                                                    0xB3,
                                                    0x0C,
                                                    0x7F,
                                                    0xA8,
                                                    0x38,
                                                    0x84,
                                                    0xE8,
                                                    0xDE);

                clrMetaHostInterfaceId = new Guid(0xD332DB9E,
                                                    0xB9B3,
                                                    0x4125,
                                                    0x82,
                                                    0x07,
                                                    0xA1,
                                                    0x48,
                                                    0x84,
                                                    0xF5,
                                                    0x32,
                                                    0x16);

                clrRuntimeInfoInterfaceId = new Guid(0xBD39D1D2,
                                                 0xBA2F,
                                                 0x486a,
                                                 0x89,
                                                 0xB0,
                                                 0xB4,
                                                 0xB0,
                                                 0xCB,
                                                 0x46,
                                                 0x68,
                                                 0x91);
            }

            /// <summary>
            /// Success is a normal return; every failure ends in one exception whose message names
            /// the assembly and appends the inner error's message when there is one.
            /// </summary>
            internal static void Verify(String keyData)
            {
                bool verified = false;
                Exception error = null;

                try
                {
                    // The expected key token is compared with this assembly's token before the
                    // file signature check.
                    if (keyData != null)
                    {
                        // Invalid Base64 throws FormatException here; it is caught below and its
                        // message is added to the final exception.
                        Byte[] keyBytes = Convert.FromBase64String(keyData);
                        if (keyBytes != null)
                        {
                            // Only the first keyBytes.Length bytes of this token are examined, so
                            // the expected token fixes how many bytes must match.
                            var publicKeyToken = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                            // Compares the whole token byte by byte.
                            for (var index = 0; index < keyBytes.Length; index++)
                            {
                                if (keyBytes[index] != publicKeyToken[index])
                                {
                                    throw new Exception("Public Key mistmatch");
                                }
                            }
                        }
                    }

                    // An empty or null location, as for an assembly loaded from bytes, leaves
                    // verified false with no error, so the final message carries no detail.
                    var assemblyLocation = Assembly.GetExecutingAssembly().Location;
                    if (assemblyLocation == null || assemblyLocation.Length == 0)
                    {
                        verified = false;
                    }
                    else
                    {
                        // Throwing here, rather than only setting the flag, puts a reason into the
                        // final message.
                        verified = VerifyViaApi(assemblyLocation);
                        if (!verified) throw new Exception("Verification via API failed.");
                    }
                }
                catch (Exception e)
                {
                    // The exception is kept instead of rethrown so one message can be built below
                    // for both the mismatch and the API failure cases.
                    error = e;
                }

                // Also covers the no-location case, where nothing was thrown but verified is still
                // false.
                if (verified == false)
                {
                    var message = "Strong name validation for the assembly '" +
                        Assembly.GetExecutingAssembly().GetName().Name +
                        "'  failed. Assembly not strong-named or is tampered. ";

                    if (error != null)
                        message += error.Message;

                    throw new Exception(message);
                }
            }


            /// <summary>
            /// Returns true only if every COM step succeeds and the runtime reports the file as
            /// verified; any failed HRESULT or null pointer falls through to the final false.
            /// </summary>
            private static bool VerifyViaApi(String assemblyPath)
            {
                ICLRMetaHost metaHost = null;
                ICLRRuntimeInfo runtimeInfo = null;
                ICLRStrongName strongName = null;

                try
                {
                    IntPtr instance = IntPtr.Zero;
                    // An HRESULT of 0 (S_OK) plus a non-null pointer is required before the
                    // pointer is wrapped.
                    int hr = CLRCreateInstance(ref clrMetaHostClassId,
                                                                    ref clrMetaHostInterfaceId,
                                                                    ref instance);
                    if (hr == 0 && instance != IntPtr.Zero)
                    {
                        // get ICLRMetaHost instance
                        metaHost = Marshal.GetObjectForIUnknown(instance) as ICLRMetaHost;
                        // GetObjectForIUnknown gives the wrapper its own reference, so the raw
                        // reference returned by the native call is released right away and the
                        // wrapper holds the object alive.
                        int metaHostReleaseCount = Marshal.Release(instance);

                        // Get the interface ICLRRuntimeInfo
                        var version = Environment.Version.ToString();
                        // Cuts the last version part and adds a "v" prefix, e.g. 4.0.30319.42000
                        // becomes v4.0.30319, to build the string GetRuntime is given.
                        version = "v" + version.Substring(0, version.LastIndexOf('.'));

                        instance = IntPtr.Zero;
                        // Asks for the ICLRRuntimeInfo of that runtime version; the returned
                        // pointer is wrapped and released the same way as the meta host.
                        hr = metaHost.GetRuntime(version, ref clrRuntimeInfoInterfaceId, out instance);
                        if (hr == 0)
                        {
                            if (instance != IntPtr.Zero)
                            {
                                runtimeInfo = Marshal.GetObjectForIUnknown(instance) as ICLRRuntimeInfo;
                                int runtimeInfoReleaseCount = Marshal.Release(instance);

                                // get ICLRStrongName pointer from the CLRStrongName object implementing it.
                                instance = IntPtr.Zero;
                                // Gets the strong-name object from the runtime, using the
                                // CLRStrongName class id and the ICLRStrongName interface id.
                                hr = runtimeInfo.GetInterface(ref clrStrongNameClassId, ref clrStrongNameInterfaceId, ref instance);
                                if (hr == 0)
                                {
                                    if (instance != IntPtr.Zero)
                                    {
                                        strongName = Marshal.GetObjectForIUnknown(instance) as ICLRStrongName;
                                        int strongNameReleaseCount = Marshal.Release(instance);

                                        Byte wasVerified = 0;
                                        // Passes 0 for forceVerification and reads the result
                                        // through wasVerified; the file path is the assembly's
                                        // on-disk location.
                                        hr = strongName.StrongNameSignatureVerificationEx(assemblyPath, 0, ref wasVerified);
                                        // True only when the call returned 0 and wasVerified is
                                        // exactly 1; any other HRESULT or flag value gives false.
                                        return hr == 0 ? wasVerified == 1 ? true : false : false;
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Wrappers are released in reverse order of creation, and only those actually
                    // created, so an early exit in the try still releases everything that was
                    // obtained.
                    if (strongName != null)
                    {
                        int strongNameComReleaseCount = Marshal.ReleaseComObject(strongName);
                        strongName = null;
                    }

                    if (runtimeInfo != null)
                    {
                        int runtimeInfoComReleaseCount = Marshal.ReleaseComObject(runtimeInfo);
                        runtimeInfo = null;
                    }

                    if (metaHost != null)
                    {
                        int metaHostComReleaseCount = Marshal.ReleaseComObject(metaHost);
                        metaHost = null;
                    }
                }

                // Reached when any HRESULT was nonzero or any returned pointer was null.
                return false;
            }
        }
    }
}
