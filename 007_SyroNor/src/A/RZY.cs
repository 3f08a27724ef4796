/*
 * Checks that the running assembly is strong-named and untampered, and throws with the assembly
 * name in the message if it is not. ZG picks the path. On a runtime where EQT.Y gives a high
 * enough value and CheckMonoRuntime is false, the nested verifier compares the expected public key
 * token byte by byte, then asks the hosted runtime, through CLRCreateInstance and three COM
 * interfaces, to verify the file on disk. Otherwise the token goes to the one-argument Y. The
 * nested class keeps its interface identifiers in static fields built once from the shared byte
 * table.
 */
namespace A
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;
    internal partial class RZY
    {
        /// <summary>
        /// Direct import of the runtime's StrongNameSignatureVerificationEx. Both bools are
        /// marshaled as single bytes, as the native signature takes them.
        /// </summary>
        [DllImport("mscoree.dll", EntryPoint = "StrongNameSignatureVerificationEx", CharSet = CharSet.Unicode)]
        internal static extern bool Y(string filePath, [MarshalAs(UnmanagedType.U1)] bool forceVerification, [MarshalAs(UnmanagedType.U1)] ref bool wasVerified);
        private static bool CheckMonoRuntime()
        {
            // Turns the lookup of "Mono.Runtime", compared with QTT.Y, into 0 or 1 and compares
            // that with a table value; ZG takes the COM path only when this is false.
            return (OQT.Y("Mono.Runtime") == QTT.Y ? 1 : 0) == JZY.Y(2012);
        }
        internal static void ZG()
        {
            string publicKeyToken = "aWlImAWx5vA=";
            if (EQT.Y(NQT.Y()) >= JZY.Y(2016) && !CheckMonoRuntime())
            {
                RZY.ClrStrongNameVerifier.Y(publicKeyToken);
                return;
            }
            Y(publicKeyToken);
        }
        private class ClrStrongNameVerifier
        {
            /// <summary>
            /// These identifiers are passed by ref to CLRCreateInstance, GetRuntime and
            /// GetInterface, which is why they are fields rather than locals.
            /// </summary>
            private static Guid strongNameClassId;
            private static Guid strongNameInterfaceId;
            private static Guid metaHostClassId;
            private static Guid metaHostInterfaceId;
            private static Guid runtimeInfoInterfaceId;
            [DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
            private static extern int CreateInstance(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);
            /// <summary>
            /// All five identifiers come from fixed table offsets, eleven reads each, in the Guid
            /// constructor's order: one uint, two ushorts, then eight bytes.
            /// </summary>
            static ClrStrongNameVerifier()
            {
                RZY.ClrStrongNameVerifier.strongNameClassId = new Guid((uint)JZY.Y(2132), (ushort)JZY.Y(2136), (ushort)JZY.Y(2140), (byte)JZY.Y(2144), (byte)JZY.Y(2148), (byte)JZY.Y(2152), (byte)JZY.Y(2156), (byte)JZY.Y(2160), (byte)JZY.Y(2164), (byte)JZY.Y(2168), (byte)JZY.Y(2172));
                RZY.ClrStrongNameVerifier.strongNameInterfaceId = new Guid((uint)JZY.Y(2176), (ushort)JZY.Y(2180), (ushort)JZY.Y(2184), (byte)JZY.Y(2188), (byte)JZY.Y(2192), (byte)JZY.Y(2196), (byte)JZY.Y(2200), (byte)JZY.Y(2204), (byte)JZY.Y(2208), (byte)JZY.Y(2212), (byte)JZY.Y(2216));
                RZY.ClrStrongNameVerifier.metaHostClassId = new Guid((uint)JZY.Y(2220), (ushort)JZY.Y(2224), (ushort)JZY.Y(2228), (byte)JZY.Y(2232), (byte)JZY.Y(2236), (byte)JZY.Y(2240), (byte)JZY.Y(2244), (byte)JZY.Y(2248), (byte)JZY.Y(2252), (byte)JZY.Y(2256), (byte)JZY.Y(2260));
                RZY.ClrStrongNameVerifier.metaHostInterfaceId = new Guid((uint)JZY.Y(2264), (ushort)JZY.Y(2268), (ushort)JZY.Y(2272), (byte)JZY.Y(2276), (byte)JZY.Y(2280), (byte)JZY.Y(2284), (byte)JZY.Y(2288), (byte)JZY.Y(2292), (byte)JZY.Y(2296), (byte)JZY.Y(2300), (byte)JZY.Y(2304));
                RZY.ClrStrongNameVerifier.runtimeInfoInterfaceId = new Guid((uint)JZY.Y(2308), (ushort)JZY.Y(2312), (ushort)JZY.Y(2316), (byte)JZY.Y(2320), (byte)JZY.Y(2324), (byte)JZY.Y(2328), (byte)JZY.Y(2332), (byte)JZY.Y(2336), (byte)JZY.Y(2340), (byte)JZY.Y(2344), (byte)JZY.Y(2348));
            }
            /// <summary>
            /// Every exception in the try, including the token mismatch, is caught and only kept
            /// for the final message. A thrown mismatch therefore leaves verified at its starting
            /// table value, and that value alone decides whether the final throw happens.
            /// </summary>
            internal static void Y(string publicKeyToken)
            {
                bool verified = (byte)JZY.Y(2080) != 0;
                Exception error = WYT.Y;
                try
                {
                    byte[] expectedToken;
                    byte[] actualToken;
                    int index;
                    // The token check is skipped for a null or too-short string, and also when
                    // XOY.Y returns null.
                    if (publicKeyToken != null && INY.Y(publicKeyToken) > JZY.Y(2084))
                    {
                        expectedToken = XOY.Y(publicKeyToken);
                        if (expectedToken != null)
                        {
                            actualToken = LQT.Y(FQT.Y(XFY.Y()));
                            index = JZY.Y(2088);
                            // The loop runs over the expected token's length and indexes
                            // actualToken with the same index, so the actual token must be at
                            // least that long.
                            while (index < IYT.Y(expectedToken))
                            {
                                if (expectedToken[index] != actualToken[index])
                                {
                                    throw TUY.Y("Public Key mistmatch");
                                }
                                index += JZY.Y(2092);
                            }
                        }
                    }
                    string location = TFY.Y(XFY.Y());
                    // An assembly with no file location cannot be checked on disk, so verified
                    // takes a fixed table value instead.
                    if (location == null || INY.Y(location) == 0)
                    {
                        verified = (byte)JZY.Y(2096) != 0;
                    }
                    else
                    {
                        verified = RZY.ClrStrongNameVerifier.VerifyWithRuntime(location);
                        if (!verified)
                        {
                            throw TUY.Y("Verification via API failed.");
                        }
                    }
                }
                catch (Exception caught)
                {
                    error = caught;
                }
                if (!verified)
                {
                    // Message text is built first and any kept exception's text is appended, so
                    // one exception carries both the assembly name and the cause.
                    string message = NAY.Y("Strong name validation for the assembly '", KQT.Y(FQT.Y(XFY.Y())), "'  failed. Assembly not strong-named or is tampered. ");
                    if (error != null)
                    {
                        message = NCY.Y(message, KEY.Y(error));
                    }
                    throw TUY.Y(message);
                }
            }
            /// <summary>
            /// Goes down three levels: meta host, runtime info, strong-name interface. Each step
            /// must return 0 and a non-null pointer, or control falls through to the table-based
            /// result at the end. Each raw pointer is wrapped with VQT.Y and then passed to RQT.Y
            /// before being reused.
            /// </summary>
            private static bool VerifyWithRuntime(string filePath)
            {
                RZY.ClrStrongNameVerifier.ICLRMetaHost metaHost = null;
                RZY.ClrStrongNameVerifier.ICLRRuntimeInfo runtimeInfo = null;
                RZY.ClrStrongNameVerifier.ICLRStrongName strongName = null;
                try
                {
                    IntPtr pointer = IntPtr.Zero;
                    int hr = RZY.ClrStrongNameVerifier.CreateInstance(ref RZY.ClrStrongNameVerifier.metaHostClassId, ref RZY.ClrStrongNameVerifier.metaHostInterfaceId, ref pointer);
                    if (hr == 0)
                    {
                        if (HFY.Y(pointer, IntPtr.Zero))
                        {
                            metaHost = (VQT.Y(pointer) as RZY.ClrStrongNameVerifier.ICLRMetaHost);
                            RQT.Y(pointer);
                            // Builds the runtime version string that GetRuntime expects, in the
                            // form "v" plus a version number. The number is cut from TCY.Y's text
                            // at the position UQT.Y finds for a table character.
                            string version = TCY.Y(NQT.Y());
                            version = NCY.Y("v", CUY.Y(version, JZY.Y(2100), UQT.Y(version, (char)JZY.Y(2104))));
                            pointer = IntPtr.Zero;
                            hr = metaHost.GetRuntime(version, ref RZY.ClrStrongNameVerifier.runtimeInfoInterfaceId, out pointer);
                            if (hr == 0)
                            {
                                if (HFY.Y(pointer, IntPtr.Zero))
                                {
                                    runtimeInfo = (VQT.Y(pointer) as RZY.ClrStrongNameVerifier.ICLRRuntimeInfo);
                                    RQT.Y(pointer);
                                    pointer = IntPtr.Zero;
                                    hr = runtimeInfo.GetInterface(ref RZY.ClrStrongNameVerifier.strongNameClassId, ref RZY.ClrStrongNameVerifier.strongNameInterfaceId, ref pointer);
                                    if (hr == 0)
                                    {
                                        if (HFY.Y(pointer, IntPtr.Zero))
                                        {
                                            strongName = (VQT.Y(pointer) as RZY.ClrStrongNameVerifier.ICLRStrongName);
                                            RQT.Y(pointer);
                                            byte wasVerified = (byte)JZY.Y(2108);
                                            hr = strongName.StrongNameSignatureVerificationEx(filePath, (byte)JZY.Y(2112), ref wasVerified);
                                            // A failing HRESULT maps to a fixed table value. A
                                            // successful call compares the wasVerified byte with a
                                            // table value, then compares that 0 or 1 result with
                                            // another.
                                            return hr != 0 ? JZY.Y(2124) != 0 : (wasVerified == JZY.Y(2116) ? 1 : 0) == JZY.Y(2120);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (strongName != null)
                    {
                        BQT.Y(strongName);
                        strongName = null;
                    }
                    if (runtimeInfo != null)
                    {
                        BQT.Y(runtimeInfo);
                        runtimeInfo = null;
                    }
                    if (metaHost != null)
                    {
                        BQT.Y(metaHost);
                        metaHost = null;
                    }
                }
                return JZY.Y(2128) != 0;
            }
            /// <summary>
            /// COM binds these interfaces by vtable slot, not by name, so the declaration order and
            /// count must match the native interface. The parameterless members only hold slots
            /// ahead of the called ones, and PreserveSig returns each HRESULT as an int instead of
            /// throwing.
            /// </summary>
            [ComImport, Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface ICLRRuntimeInfo
            {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetVersionString();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetRuntimeDirectory();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int IsLoaded();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int LoadErrorString();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int LoadLibrary();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetProcAddress();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetInterface(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int IsLoadable();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SetDefaultStartupFlags();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetDefaultStartupFlags();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int BindAsLegacyV2Runtime();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int IsStarted();
            }
            /// <summary>
            /// Only StrongNameSignatureVerificationEx is called; every earlier member keeps its
            /// slot in the same order for that reason.
            /// </summary>
            [ComImport, Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface ICLRStrongName
            {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHashFromAssemblyFile();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHashFromAssemblyFileW();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHashFromBlob();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHashFromFile();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHashFromFileW();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetHashFromHandle();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameCompareAssemblies();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameFreeBuffer();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameGetBlob();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameGetBlobFromImage();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameGetPublicKey();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameHashSize();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameKeyDelete();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameKeyGen();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameKeyGenEx();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameKeyInstall();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameSignatureGeneration();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameSignatureGenerationEx();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameSignatureSize();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameSignatureVerification();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameSignatureVerificationEx(string filePath, byte forceVerification, ref byte wasVerified);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameSignatureVerificationFromImage();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameTokenFromAssembly();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameTokenFromAssemblyEx();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int StrongNameTokenFromPublicKey();
            }
            /// <summary>
            /// GetRuntime's slot must stay first; the later members are declared to complete the
            /// interface.
            /// </summary>
            [ComImport, Guid("D332DB9E-B9B3-4125-8207-A14884F53216"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface ICLRMetaHost
            {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetRuntime(string version, ref Guid interfaceId, out IntPtr runtime);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetVersionFromFile(string filePath, StringBuilder buffer, ref uint bufferLength);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int EnumerateInstalledRuntimes();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int EnumerateLoadedRuntimes();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int RequestRuntimeLoadedNotification();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int QueryLegacyV2RuntimeBinding();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ExitProcess();
            }
        }
    }
}
