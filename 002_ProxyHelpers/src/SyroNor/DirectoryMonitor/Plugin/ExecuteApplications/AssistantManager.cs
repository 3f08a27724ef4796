/*
 * Checks the executing assembly's strong-name signature and, when a token is given, its public key
 * token. SaveTextFile picks one of two paths by runtime version and CheckRuntime. DeviceService
 * builds its COM GUIDs from DialogSet integers in its static constructor. FindConfig then compares
 * the token and calls VerifyAssembly. VerifyAssembly walks the CLR hosting interfaces from the
 * meta host to the runtime to the strong-name object, and asks that object to verify the assembly
 * file. Thresholds, flags and fallback results all come from DialogSet.FindConfig.
 */
namespace SyroNor.DirectoryMonitor.Plugin.ExecuteApplications
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;

    internal sealed partial class AssistantManager
    {
        #region Internal Methods

        /// <summary>
        /// Binds to the StrongNameSignatureVerificationEx export of mscoree.dll with a Unicode
        /// path; both flags marshal as one-byte booleans, and wasVerified is written back through
        /// the ref.
        /// </summary>
        [DllImport("mscoree.dll", EntryPoint = "StrongNameSignatureVerificationEx", CharSet = CharSet.Unicode)]
        internal static extern bool FindConfig(string filePath, [MarshalAs(UnmanagedType.U1)] bool forceVerification, [MarshalAs(UnmanagedType.U1)] ref bool wasVerified);

        #endregion Internal Methods

        /// <summary>
        /// Returns true when the 0 or 1 from comparing Type.GetType("Mono.Runtime") by reference
        /// with ViewTree.names equals the table integer at offset 1052; Type.GetType gives null
        /// when no such type is found.
        /// </summary>
        private static bool CheckRuntime()
        {
            return (object.ReferenceEquals(Type.GetType("Mono.Runtime"), ViewTree.names) ? 1 : 0) == DialogSet.FindConfig(1052);
        }

        internal static void SaveTextFile()
        {
            // Kept as Base64 text; DeviceService decodes it and compares the bytes with the
            // assembly's own public key token.
            string publicKeyToken = "aWlImAWx5vA=";

            // The DeviceService path needs a runtime major version at or above the table value at
            // offset 1056 and CheckRuntime returning false; the return after it keeps the
            // one-argument overload below from also running.
            if (Environment.Version.Major >= DialogSet.FindConfig(1056) && !CheckRuntime())
            {
                DeviceService.FindConfig(publicKeyToken);
                return;
            }

            FindConfig(publicKeyToken);
        }

        private sealed class DeviceService
        {
            #region Static Fields

            private static Guid strongNameClassId;
            private static Guid strongNameInterfaceId;
            private static Guid metaHostClassId;
            private static Guid metaHostInterfaceId;
            private static Guid runtimeInfoInterfaceId;

            #endregion Static Fields

            #region Constructors

            public DeviceService()
            {
            }

            /// <summary>
            /// Builds each GUID from eleven table integers read 4 bytes apart, cast to the uint,
            /// two ushorts and eight bytes of a Guid, truncating each to its width.
            /// strongNameClassId reads offsets 1172 to 1212, so each GUID spans 44 bytes and the
            /// next starts at 1216.
            /// </summary>
            static DeviceService()
            {
                AssistantManager.DeviceService.strongNameClassId = new Guid((uint)DialogSet.FindConfig(1172), (ushort)DialogSet.FindConfig(1176), (ushort)DialogSet.FindConfig(1180), (byte)DialogSet.FindConfig(1184), (byte)DialogSet.FindConfig(1188), (byte)DialogSet.FindConfig(1192), (byte)DialogSet.FindConfig(1196), (byte)DialogSet.FindConfig(1200), (byte)DialogSet.FindConfig(1204), (byte)DialogSet.FindConfig(1208), (byte)DialogSet.FindConfig(1212));
                AssistantManager.DeviceService.strongNameInterfaceId = new Guid((uint)DialogSet.FindConfig(1216), (ushort)DialogSet.FindConfig(1220), (ushort)DialogSet.FindConfig(1224), (byte)DialogSet.FindConfig(1228), (byte)DialogSet.FindConfig(1232), (byte)DialogSet.FindConfig(1236), (byte)DialogSet.FindConfig(1240), (byte)DialogSet.FindConfig(1244), (byte)DialogSet.FindConfig(1248), (byte)DialogSet.FindConfig(1252), (byte)DialogSet.FindConfig(1256));
                AssistantManager.DeviceService.metaHostClassId = new Guid((uint)DialogSet.FindConfig(1260), (ushort)DialogSet.FindConfig(1264), (ushort)DialogSet.FindConfig(1268), (byte)DialogSet.FindConfig(1272), (byte)DialogSet.FindConfig(1276), (byte)DialogSet.FindConfig(1280), (byte)DialogSet.FindConfig(1284), (byte)DialogSet.FindConfig(1288), (byte)DialogSet.FindConfig(1292), (byte)DialogSet.FindConfig(1296), (byte)DialogSet.FindConfig(1300));
                AssistantManager.DeviceService.metaHostInterfaceId = new Guid((uint)DialogSet.FindConfig(1304), (ushort)DialogSet.FindConfig(1308), (ushort)DialogSet.FindConfig(1312), (byte)DialogSet.FindConfig(1316), (byte)DialogSet.FindConfig(1320), (byte)DialogSet.FindConfig(1324), (byte)DialogSet.FindConfig(1328), (byte)DialogSet.FindConfig(1332), (byte)DialogSet.FindConfig(1336), (byte)DialogSet.FindConfig(1340), (byte)DialogSet.FindConfig(1344));
                AssistantManager.DeviceService.runtimeInfoInterfaceId = new Guid((uint)DialogSet.FindConfig(1348), (ushort)DialogSet.FindConfig(1352), (ushort)DialogSet.FindConfig(1356), (byte)DialogSet.FindConfig(1360), (byte)DialogSet.FindConfig(1364), (byte)DialogSet.FindConfig(1368), (byte)DialogSet.FindConfig(1372), (byte)DialogSet.FindConfig(1376), (byte)DialogSet.FindConfig(1380), (byte)DialogSet.FindConfig(1384), (byte)DialogSet.FindConfig(1388));
            }

            #endregion Constructors

            #region Internal Methods

            /// <summary>
            /// Returns an HRESULT; 0 means success, and instance then holds the pointer for the
            /// requested class and interface.
            /// </summary>
            [DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
            private static extern int CLRCreateInstance(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);

            internal static void FindConfig(string publicKeyToken)
            {
                // Starting result; it stays in force if anything below throws before verified is
                // reassigned.
                var verified = (byte)DialogSet.FindConfig(1120) != 0;

                Exception exception = ContextTable.names;
                try
                {
                    // The token check runs only for a non-null token longer than the table value
                    // at offset 1124; invalid Base64 makes FromBase64String throw FormatException,
                    // which the catch records.
                    if ((publicKeyToken != null) && (publicKeyToken.Length > DialogSet.FindConfig(1124)))
                    {
                        var key = Convert.FromBase64String(publicKeyToken);
                        if (key != null)
                        {
                            var token = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                            // Compares key bytes with the assembly's token from the table start
                            // index in steps of the table stride, up to the key length. A token
                            // array shorter than the key makes token[i] throw, and that is caught
                            // like a mismatch.
                            for (var i = DialogSet.FindConfig(1128); i < (int)ProxyHelpers.ByteArrayLength.Get(key); i += DialogSet.FindConfig(1132))
                            {
                                if (key[i] != token[i])
                                {
                                    throw new Exception("Public Key mistmatch");
                                }
                            }
                        }
                    }

                    // Location is empty for an assembly loaded from a byte array, so there is no
                    // file to check and the table byte at offset 1136 decides instead.
                    var loc = Assembly.GetExecutingAssembly().Location;
                    if ((loc == null) || (loc.Length == 0))
                    {
                        verified = (byte)DialogSet.FindConfig(1136) != 0;
                    }
                    else
                    {
                        // A false result is turned into an exception so its message reaches the
                        // failure text; verified is already false here.
                        var v = VerifyAssembly(loc);
                        verified = v;
                        if (!v)
                        {
                            throw new Exception("Verification via API failed.");
                        }
                    }
                }
                catch (Exception ea)
                {
                    // Every failure above lands here, so it can surface only through the verified
                    // test below; while verified is still true, the exception is dropped.
                    exception = ea;
                }

                if (!verified)
                {
                    var msg = ProxyHelpers.ThreeStringConcat.Join("Strong name validation for the assembly '",
                        Assembly.GetExecutingAssembly().GetName().Name, "'  failed. Assembly not strong-named or is tampered. ");

                    if (exception != null)
                    {
                        msg = ProxyHelpers.TwoStringConcat.Join(msg, exception.Message);
                    }

                    throw new Exception(msg);
                }
            }

            #endregion Internal Methods

            #region Private Methods

            /// <summary>
            /// Each step of the walk needs an HRESULT of 0 and a non-zero pointer; at the first
            /// step that falls short, control drops out and the table value at offset 1168 is
            /// returned.
            /// </summary>
            private static bool VerifyAssembly(string filePath)
            {
                ICLRMetaHost metaHost = null;
                ICLRRuntimeInfo runtimeInfo = null;
                ICLRStrongName strongName = null;

                try
                {
                    var handle = IntPtr.Zero;

                    var ret = CLRCreateInstance(ref metaHostClassId, ref metaHostInterfaceId, ref handle);

                    if (ret == 0)
                    {
                        if (handle != IntPtr.Zero)
                        {
                            // GetObjectForIUnknown adds its own reference for the wrapper, so the
                            // reference the call handed out is released at once; the wrapper
                            // itself is released in the finally block.
                            metaHost = Marshal.GetObjectForIUnknown(handle) as ICLRMetaHost;
                            Marshal.Release(handle);

                            var clr = Environment.Version.ToString();
                            // Substring starts at the table offset 1140, with a length equal to
                            // the last index of the table character at 1144, and "v" is prefixed.
                            // With start 0, "4.0.30319.42000" cut at its last "." gives
                            // "v4.0.30319". If the character is absent, the length is -1 and
                            // Substring throws ArgumentOutOfRangeException to the caller.
                            clr = ProxyHelpers.TwoStringConcat.Join("v", clr.Substring(DialogSet.FindConfig(1140), clr.LastIndexOf((char)DialogSet.FindConfig(1144))));
                            handle = IntPtr.Zero;
                            ret = metaHost.GetRuntime(clr, ref runtimeInfoInterfaceId, out handle);
                            if (ret == 0)
                            {
                                if (handle != IntPtr.Zero)
                                {
                                    runtimeInfo = Marshal.GetObjectForIUnknown(handle) as ICLRRuntimeInfo;
                                    Marshal.Release(handle);
                                    handle = IntPtr.Zero;
                                    ret = runtimeInfo.GetInterface(ref strongNameClassId, ref strongNameInterfaceId, ref handle);

                                    if (ret == 0)
                                    {
                                        if (handle != IntPtr.Zero)
                                        {
                                            strongName = Marshal.GetObjectForIUnknown(handle) as ICLRStrongName;
                                            Marshal.Release(handle);

                                            // wasVerified starts from the table byte at offset
                                            // 1148 and is overwritten by the call; the force flag
                                            // comes from offset 1152.
                                            var wasVerified = (byte)DialogSet.FindConfig(1148);
                                            ret = strongName.StrongNameSignatureVerificationEx(filePath, (byte)DialogSet.FindConfig(1152), ref wasVerified);
                                            // A non-zero HRESULT yields the table value at offset
                                            // 1164; on success, the 0 or 1 from comparing
                                            // wasVerified with the value at 1156 must equal the
                                            // value at 1160.
                                            return ret != 0
                                                ? DialogSet.FindConfig(1164) != 0
                                                : (wasVerified == DialogSet.FindConfig(1156) ? 1 : 0) == DialogSet.FindConfig(1160);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Releases wrappers in reverse order of creation; a step not reached leaves
                    // its variable null, so only created wrappers are released.
                    if (strongName != null)
                    {
                        Marshal.ReleaseComObject(strongName);
                        strongName = null;
                    }

                    if (runtimeInfo != null)
                    {
                        Marshal.ReleaseComObject(runtimeInfo);
                        runtimeInfo = null;
                    }

                    if (metaHost != null)
                    {
                        Marshal.ReleaseComObject(metaHost);
                        metaHost = null;
                    }
                }

                return DialogSet.FindConfig(1168) != 0;
            }

            #endregion Private Methods

            #region Unmanaged Interfaces definitions

            /// <summary>
            /// PreserveSig returns each HRESULT as an int instead of throwing, so callers test ret.
            /// Only GetRuntime is called; the other entries hold later vtable slots and must keep
            /// their order.
            /// </summary>
            [ComImport, Guid("D332DB9E-B9B3-4125-8207-A14884F53216")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface ICLRMetaHost
            {
                [PreserveSig]
                int GetRuntime(string version, ref Guid interfaceId, out IntPtr runtime);

                [PreserveSig]
                int GetVersionFromFile(string filePath, StringBuilder buffer, ref uint bufferLength);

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
            /// Only GetInterface, the seventh slot, is called; the entries before it must stay in
            /// order for that call to reach the right vtable entry.
            /// </summary>
            [ComImport, Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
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
            /// Only StrongNameSignatureVerificationEx is called; the twenty entries before it fix
            /// its vtable slot, so their order and count must not change.
            /// </summary>
            [ComImport, Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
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

                [PreserveSig]
                int StrongNameSignatureVerificationEx(string filePath, byte forceVerification, ref byte wasVerified);

                [PreserveSig]
                int StrongNameSignatureVerificationFromImage();

                [PreserveSig]
                int StrongNameTokenFromAssembly();

                [PreserveSig]
                int StrongNameTokenFromAssemblyEx();

                [PreserveSig]
                int StrongNameTokenFromPublicKey();
            }

            #endregion Unmanaged Interfaces definitions
        }
    }
}
