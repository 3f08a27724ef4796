/*
 * Checks that the executing assembly carries an expected public key token and a valid strong-name
 * signature. VerifyStrongName compares the runtime's major version and a Mono check against values
 * from EmbeddedDataReader, then picks either ClrHost.VerifyKeyAndSignature or VerifyLegacy. The
 * ClrHost path compares token bytes. It then walks a chain of COM objects obtained through
 * CLRCreateInstance: a runtime finder, a runtime provider and a strong-name verifier. That chain
 * verifies the file at the assembly's location and throws one Exception naming the assembly on
 * failure. The interface ids for the chain are built once in ClrHost's static constructor, and
 * most thresholds and flags come from EmbeddedDataReader.ReadInt32 rather than literals.
 */
using Microsoft.Win32;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace EmbeddedData {
    internal sealed partial class StrongNameVerifier {

        /// <summary>
        /// Platform-invoke binding to the mscoree export of the same name; both flags are
        /// marshalled as one-byte booleans, and wasVerified is passed by ref so the native side can
        /// write back whether verification was actually carried out.
        /// </summary>
        [DllImport("mscoree.dll", EntryPoint = "StrongNameSignatureVerificationEx", CharSet = CharSet.Unicode)]
        internal static extern bool StrongNameSignatureVerificationEx(string filePath, [MarshalAs(UnmanagedType.U1)] bool forceVerification, [MarshalAs(UnmanagedType.U1)] ref bool wasVerified);

        /// <summary>
        /// Yields true when the Mono.Runtime presence test, taken as 1 for absent and 0 for
        /// present, equals the integer EmbeddedDataReader returns for 784, so the meaning of the
        /// result depends on that stored value rather than on the method name alone.
        /// </summary>
        private static bool IsNotMonoRuntime() {
            return (Type.GetType("Mono.Runtime") == null ? 1 : 0) == EmbeddedDataReader.ReadInt32(784);
        }

        /// <summary>
        /// The ClrHost route runs only when the runtime's major version reaches the stored
        /// threshold and IsNotMonoRuntime returns false; every other combination goes to
        /// VerifyLegacy with the same token.
        /// </summary>
        internal static void VerifyStrongName() {

            // Base64 form of the public key token the assembly is expected to carry; ClrHost
            // decodes it and compares it byte by byte with the token of the running assembly.
            string expectedToken = "aWlImAWx5vA=";

            if (Environment.Version.Major >= EmbeddedDataReader.ReadInt32(788)) {
                if (!StrongNameVerifier.IsNotMonoRuntime()) {
                    StrongNameVerifier.ClrHost.VerifyKeyAndSignature(expectedToken);
                }
                else {
                    VerifyLegacy(expectedToken);
                }
            }
            else {
                VerifyLegacy(expectedToken);
            }
        }
        
        /// <summary>
        /// Verifies through the hosting COM API, following the chain of objects that
        /// CLRCreateInstance hands out, instead of the flat mscoree export declared above.
        /// </summary>
        private sealed class ClrHost {

            /// <summary>
            /// Ids passed by ref to the native and COM calls, which is why they are mutable static
            /// fields rather than constants; each is filled once by the static constructor.
            /// </summary>
            private static Guid StrongNameClassId;
            private static Guid StrongNameInterfaceId;
            private static Guid MetaHostClassId;
            private static Guid MetaHostInterfaceId;
            private static Guid RuntimeInfoInterfaceId;

            [DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
            private static extern int CLRCreateInstance(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);

            /// <summary>
            /// Each Guid is assembled from eleven stored integers cast to the uint, ushort and byte
            /// widths of the Guid constructor, so only the low bits of each value count. This runs
            /// before the first call into ClrHost, so the ids are set before VerifyWithHost passes
            /// them to native code.
            /// </summary>
            static ClrHost() {
                ClrHost.StrongNameClassId = new Guid((uint)EmbeddedDataReader.ReadInt32(904), (ushort)EmbeddedDataReader.ReadInt32(908), (ushort)EmbeddedDataReader.ReadInt32(912), (byte)EmbeddedDataReader.ReadInt32(916), (byte)EmbeddedDataReader.ReadInt32(920), (byte)EmbeddedDataReader.ReadInt32(924), (byte)EmbeddedDataReader.ReadInt32(928), (byte)EmbeddedDataReader.ReadInt32(932), (byte)EmbeddedDataReader.ReadInt32(936), (byte)EmbeddedDataReader.ReadInt32(940), (byte)EmbeddedDataReader.ReadInt32(944));
                ClrHost.StrongNameInterfaceId = new Guid((uint)EmbeddedDataReader.ReadInt32(948), (ushort)EmbeddedDataReader.ReadInt32(952), (ushort)EmbeddedDataReader.ReadInt32(956), (byte)EmbeddedDataReader.ReadInt32(960), (byte)EmbeddedDataReader.ReadInt32(964), (byte)EmbeddedDataReader.ReadInt32(968), (byte)EmbeddedDataReader.ReadInt32(972), (byte)EmbeddedDataReader.ReadInt32(976), (byte)EmbeddedDataReader.ReadInt32(980), (byte)EmbeddedDataReader.ReadInt32(984), (byte)EmbeddedDataReader.ReadInt32(988));
                ClrHost.MetaHostClassId = new Guid((uint)EmbeddedDataReader.ReadInt32(992), (ushort)EmbeddedDataReader.ReadInt32(996), (ushort)EmbeddedDataReader.ReadInt32(1000), (byte)EmbeddedDataReader.ReadInt32(1004), (byte)EmbeddedDataReader.ReadInt32(1008), (byte)EmbeddedDataReader.ReadInt32(1012), (byte)EmbeddedDataReader.ReadInt32(1016), (byte)EmbeddedDataReader.ReadInt32(1020), (byte)EmbeddedDataReader.ReadInt32(1024), (byte)EmbeddedDataReader.ReadInt32(1028), (byte)EmbeddedDataReader.ReadInt32(1032));
                ClrHost.MetaHostInterfaceId = new Guid((uint)EmbeddedDataReader.ReadInt32(1036), (ushort)EmbeddedDataReader.ReadInt32(1040), (ushort)EmbeddedDataReader.ReadInt32(1044), (byte)EmbeddedDataReader.ReadInt32(1048), (byte)EmbeddedDataReader.ReadInt32(1052), (byte)EmbeddedDataReader.ReadInt32(1056), (byte)EmbeddedDataReader.ReadInt32(1060), (byte)EmbeddedDataReader.ReadInt32(1064), (byte)EmbeddedDataReader.ReadInt32(1068), (byte)EmbeddedDataReader.ReadInt32(1072), (byte)EmbeddedDataReader.ReadInt32(1076));
                ClrHost.RuntimeInfoInterfaceId = new Guid((uint)EmbeddedDataReader.ReadInt32(1080), (ushort)EmbeddedDataReader.ReadInt32(1084), (ushort)EmbeddedDataReader.ReadInt32(1088), (byte)EmbeddedDataReader.ReadInt32(1092), (byte)EmbeddedDataReader.ReadInt32(1096), (byte)EmbeddedDataReader.ReadInt32(1100), (byte)EmbeddedDataReader.ReadInt32(1104), (byte)EmbeddedDataReader.ReadInt32(1108), (byte)EmbeddedDataReader.ReadInt32(1112), (byte)EmbeddedDataReader.ReadInt32(1116), (byte)EmbeddedDataReader.ReadInt32(1120));
            }

            internal static void VerifyKeyAndSignature(string expectedToken) {
                // Starting value of the outcome; if an exception is caught before verified is
                // reassigned, this stored value alone decides whether the method throws.
                bool verified = (byte)EmbeddedDataReader.ReadInt32(852) != 0;
                Exception failure = null;
                try {
                    // The token comparison runs only for a non-null token longer than the stored
                    // length; the signature check below runs either way unless the comparison
                    // throws.
                    if (expectedToken != null) {
                        if (expectedToken.Length > EmbeddedDataReader.ReadInt32(856)) {
                            byte[] expected;
                            byte[] actual;
                            int index;
                            expected = Convert.FromBase64String(expectedToken);
                            if (expected != null) {
                                actual = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                                // Loop start and step come from stored values, so the comparison
                                // may cover every byte of the decoded token or only some of them;
                                // a mismatch throws, and the catch below records it as the failure
                                // reason.
                                for (index = EmbeddedDataReader.ReadInt32(860); index < (int)ArrayProxy.GetLength(expected); index += EmbeddedDataReader.ReadInt32(864)) {
                                    if (expected[index] != actual[index]) {
                                        throw new Exception("Public Key mistmatch");
                                    }
                                }
                            }
                        }
                    }
                    // An empty location, as for an assembly loaded from a byte array, leaves no
                    // file to verify, so the outcome is taken from a stored flag instead of the
                    // COM check.
                    string location = Assembly.GetExecutingAssembly().Location;
                    if (location != null && location.Length != 0) {
                        verified = VerifyWithHost(location);
                        if (!verified) {
                            throw new Exception("Verification via API failed.");
                        }
                    }
                    else {
                        verified = (byte)EmbeddedDataReader.ReadInt32(868) != 0;
                    }
                }
                catch (Exception caught) {
                    // Errors from decoding, comparing or the COM chain are kept rather than
                    // rethrown, so their message can be attached to the single exception thrown
                    // below.
                    failure = caught;
                }
                if (!verified) {
                    // The message names the assembly and, when an exception was caught, is
                    // extended with that exception's message through RegistryPaths.Invoke.
                    string text = StringFormatter.Invoke("Strong name validation for the assembly '", Assembly.GetExecutingAssembly().GetName().Name, "'  failed. Assembly not strong-named or is tampered. ");
                    if (failure != null) {
                        text = RegistryPaths.Invoke(text, failure.Message);
                    }
                    throw new Exception(text);
                }
            }

            /// <summary>
            /// Obtains the finder, then the runtime, then the strong-name verifier, each from the
            /// one before; a nonzero HRESULT or a rejected pointer at any step skips the rest of
            /// the chain, and the method returns the stored fallback at the end.
            /// </summary>
            private static bool VerifyWithHost(string assemblyPath) {
                ClrHost.IRuntimeFinder metaHost = null;
                ClrHost.IRuntimeProvider runtimeInfo = null;
                ClrHost.IStrongNameVerifier strongName = null;
                try {
                    IntPtr pointer = IntPtr.Zero;
                    int hr = ClrHost.CLRCreateInstance(ref ClrHost.MetaHostClassId, ref ClrHost.MetaHostInterfaceId, ref pointer);
                    if (hr == 0 && PointerProxy.Invoke(pointer, IntPtr.Zero)) {
                        // GetObjectForIUnknown takes its own reference for the runtime callable
                        // wrapper, so the raw reference handed back by the native call is released
                        // straight away; the same pattern repeats at each step.
                        metaHost = (System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(pointer) as ClrHost.IRuntimeFinder);
                        System.Runtime.InteropServices.Marshal.Release(pointer);
                        string text = Environment.Version.ToString();
                        // Builds the runtime version requested from the finder: "v" joined with
                        // part of Environment.Version's text, taken from a stored start index with
                        // a length equal to the position of the last occurrence of a stored
                        // character, counted from the beginning of the string.
                        text = RegistryPaths.Invoke("v", text.Substring(EmbeddedDataReader.ReadInt32(872), text.LastIndexOf((char)EmbeddedDataReader.ReadInt32(876))));
                        pointer = IntPtr.Zero;
                        hr = metaHost.GetRuntime(text, ref ClrHost.RuntimeInfoInterfaceId, out pointer);
                        if (hr == 0 && PointerProxy.Invoke(pointer, IntPtr.Zero)) {
                            runtimeInfo = (System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(pointer) as ClrHost.IRuntimeProvider);
                            System.Runtime.InteropServices.Marshal.Release(pointer);
                            pointer = IntPtr.Zero;
                            hr = runtimeInfo.GetInterface(ref ClrHost.StrongNameClassId, ref ClrHost.StrongNameInterfaceId, ref pointer);
                            if (hr == 0 && PointerProxy.Invoke(pointer, IntPtr.Zero)) {
                                strongName = (System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(pointer) as ClrHost.IStrongNameVerifier);
                                System.Runtime.InteropServices.Marshal.Release(pointer);
                                // wasVerified starts from a stored value and is passed by ref so
                                // the verifier can overwrite it; the force flag passed alongside
                                // it is also a stored value.
                                byte wasVerified = (byte)EmbeddedDataReader.ReadInt32(880);
                                hr = strongName.VerifySignature(assemblyPath, (byte)EmbeddedDataReader.ReadInt32(884), ref wasVerified);
                                // A failed HRESULT maps to the stored value for 896; otherwise the
                                // result is whether the test of wasVerified against the value for
                                // 888, taken as 1 or 0, equals the value for 892.
                                return (hr != 0 ? EmbeddedDataReader.ReadInt32(896) : ((wasVerified == EmbeddedDataReader.ReadInt32(888) ? 1 : 0) == EmbeddedDataReader.ReadInt32(892) ? 1 : 0)) != 0;
                            }
                        }
                    }
                }
                finally {
                    // Wrappers are released in reverse order of acquisition; each stays null until
                    // its step succeeds, so only the objects actually created are released, on
                    // both the return and the exception paths.
                    if (strongName != null) {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(strongName);
                        strongName = null;
                    }
                    if (runtimeInfo != null) {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(runtimeInfo);
                        runtimeInfo = null;
                    }
                    if (metaHost != null) {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(metaHost);
                        metaHost = null;
                    }
                }
                // Reached when any step of the chain fails without throwing; the stored value
                // decides what such a failure returns.
                return EmbeddedDataReader.ReadInt32(900) != 0;
            }

            /// <summary>
            /// COM view of the finder object; PreserveSig makes each method return its HRESULT
            /// instead of throwing, and members are declared in vtable order, so GetRuntime must
            /// stay the first slot after IUnknown.
            /// </summary>
            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("D332DB9E-B9B3-4125-8207-A14884F53216")]
            private interface IRuntimeFinder {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetRuntime(string version, ref Guid interfaceId, out IntPtr runtime);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetVersionFromFile(string filePath, StringBuilder buffer, ref uint bufferLength);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int FinderReserved03();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int FinderReserved04();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int FinderReserved05();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int FinderReserved06();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int FinderReserved07();
            }

            /// <summary>
            /// Only VerifySignature is called; the twenty reserved members before it hold it at the
            /// twenty-first slot after IUnknown, and reordering or removing them would send the
            /// call to a different native method.
            /// </summary>
            [ComImport]
            [Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface IStrongNameVerifier {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved01();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved02();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved03();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved04();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved05();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved06();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved07();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved08();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved09();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved10();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved11();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved12();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved13();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved14();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved15();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved16();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved17();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved18();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved19();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved20();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifySignature(string filePath, byte forceVerification, ref byte wasVerified);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved22();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved23();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved24();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifierReserved25();
            }

            /// <summary>
            /// GetInterface is declared seventh, after six reserved members, to match the native
            /// slot it is called through; removing or reordering members before it would shift that
            /// slot.
            /// </summary>
            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
            private interface IRuntimeProvider {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProviderReserved01();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProviderReserved02();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProviderReserved03();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProviderReserved04();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProviderReserved05();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProviderReserved06();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetInterface(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProviderReserved08();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProviderReserved09();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProviderReserved10();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProviderReserved11();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProviderReserved12();
            }
        }
    }
}
