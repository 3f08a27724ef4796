/*
 * Checks that the running plugin assembly is strong-named and untampered, and throws an exception
 * when it is not. RecordForeground chooses the path from the runtime version and whether Mono is
 * running. On a non-Mono runtime of major version 2 or later it calls QueueStack.VerifyObject.
 * VerifyObject first compares an expected base64 public key token with the executing assembly's
 * token, then has Verify check the file's signature. Verify goes through the CLR hosting COM
 * chain: meta host, then runtime info for the current version, then the strong-name interface.
 * Every failure ends as one exception naming the assembly, with the cause appended when one was
 * caught.
 */
#region Using Directives

using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

using System.Security;

using System.Diagnostics.CodeAnalysis;

using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;

#endregion


namespace SyroNor.Core.Plugin
{
	#region ProcessTable

	internal partial class ProcessTable
	{
        /// <summary>
        /// Direct export from mscoree. The U1 marshaling makes both flags one-byte values to match
        /// the native BOOLEAN parameters, and pfWasVerified receives whether a verification
        /// actually took place.
        /// </summary>
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        internal static extern bool StrongNameSignatureVerificationEx(
                                                 string pwzFilePath,
                                                 [MarshalAs(UnmanagedType.U1)]
                                                 bool fForceVerification,
                                                 [MarshalAs(UnmanagedType.U1)]
                                                 ref bool pfWasVerified);

         /// <summary>
         /// The Mono runtime defines a type named Mono.Runtime. Type.GetType returns null when that
         /// name does not resolve, so a non-null result means Mono.
         /// </summary>
         private static bool IsMono()
        {
            return Type.GetType("Mono.Runtime") != null;
        }

		#region Public Methods

            /// <summary>
            /// Returns normally only when verification passes, and otherwise lets the exception
            /// propagate. For example, with Environment.Version 4.0.30319.42000 the major version
            /// is 4, so a non-Mono process goes to VerifyObject.
            /// </summary>
            internal static void RecordForeground()
            {
                // Expected token in base64. VerifyObject compares it byte by byte with the
                // executing assembly's public key token, so it must track the key the assembly is
                // signed with.
                const string TestPublicKey = "aWlImAWx5vA=";
                System.Version ver = Environment.Version;
                if (ver.Major >= 2)
                {
                    if (!IsMono())
                        QueueStack.VerifyObject(TestPublicKey);
                    else
                        StrongNameSignatureVerificationEx(TestPublicKey);
                }
                else
                    StrongNameSignatureVerificationEx(TestPublicKey);
            }

		#endregion

            /// <summary>
            /// Holds the COM interop declarations and GUIDs for the hosting API, plus the two-stage
            /// verification built on them.
            /// </summary>
            private class QueueStack
            {
                /// <summary>
                /// Hosting API entry point. It returns an HRESULT, where 0 means success, and
                /// writes the requested interface pointer into ppInterface.
                /// </summary>
                [DllImport("mscoree.dll")]
                static extern int CLRCreateInstance(ref Guid clsid, ref Guid riid, ref IntPtr ppInterface);

                /// <summary>
                /// These IUnknown-based COM interfaces are called by vtable slot order, not by
                /// name. The Reserved placeholders keep the one used method at its correct slot, so
                /// removing or reordering any of them would call the wrong native method.
                /// PreserveSig makes every call return the raw HRESULT instead of throwing.
                /// </summary>
                [ComImport, Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
                interface ICLRStrongName
                {
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved00();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved01();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved02();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved03();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved04();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved05();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved06();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved07();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved08();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved09();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved10();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved11();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved12();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved13();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved14();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved15();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved16();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved17();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved18();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved19();
                    /// <summary>
                    /// The only slot invoked. Its byte parameters mirror one-byte BOOLEAN values: 0
                    /// is false and 1 is true.
                    /// </summary>
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int StrongNameSignatureVerificationEx(string filePath, byte forceVerification, ref byte wasVerified);
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved21();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved22();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved23();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved24();
                }

                /// <summary>
                /// Only the first two slots are named; GetRuntime in slot 0 is the one Verify
                /// calls.
                /// </summary>
                [ComImport, Guid("D332DB9E-B9B3-4125-8207-A14884F53216"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
                interface ICLRMetaHost
                {
                    /// <summary>
                    /// The version argument is a runtime directory-style string such as
                    /// "v4.0.30319". Verify builds it from Environment.Version.
                    /// </summary>
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int GetRuntime(string version, ref Guid riid, out IntPtr runtime);
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int GetVersionFromFile(string filePath, StringBuilder buffer, ref uint bufferLength);
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved02();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved03();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved04();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved05();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved06();
                }

                /// <summary>
                /// GetInterface sits in the seventh slot (index 6), so the six placeholders ahead
                /// of it must stay.
                /// </summary>
                [ComImport, Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
                interface ICLRRuntimeInfo
                {
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved00();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved01();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved02();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved03();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved04();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved05();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int GetInterface(ref Guid clsid, ref Guid riid, ref IntPtr ppUnk);
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved07();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved08();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved09();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved10();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved11();
                    [MethodImpl(MethodImplOptions.PreserveSig)]
                    int Reserved12();
                }

                #region Constructor magic

                /// <summary>
                /// Each Guid component comes from TreeNodeType.ExtractActivator at offsets four
                /// apart, starting at 616. The casts narrow each value to the width the Guid
                /// constructor expects for that field.
                /// </summary>
                static Guid CLSID_CLRStrongName = new Guid(
                    (uint)TreeNodeType.ExtractActivator(616), (ushort)TreeNodeType.ExtractActivator(620), (ushort)TreeNodeType.ExtractActivator(624),
                    (byte)TreeNodeType.ExtractActivator(628), (byte)TreeNodeType.ExtractActivator(632), (byte)TreeNodeType.ExtractActivator(636), (byte)TreeNodeType.ExtractActivator(640),
                    (byte)TreeNodeType.ExtractActivator(644), (byte)TreeNodeType.ExtractActivator(648), (byte)TreeNodeType.ExtractActivator(652), (byte)TreeNodeType.ExtractActivator(656));
                /// <summary>
                /// Must equal the Guid attribute on ICLRStrongName so the runtime hands back that
                /// interface.
                /// </summary>
                static Guid IID_CLRStrongName = new Guid(
                    0x9FD93CCF, 0x3280, 0x4391, 0xB3, 0xA9, 0x96, 0xE1, 0xCD, 0xE7, 0x7C, 0x8D);

                /// <summary>
                /// Built the same way as the strong-name CLSID, from offsets 704 through 744 in
                /// steps of four.
                /// </summary>
                static Guid CLSID_CLRMetaHost = new Guid(
                    (uint)TreeNodeType.ExtractActivator(704), (ushort)TreeNodeType.ExtractActivator(708), (ushort)TreeNodeType.ExtractActivator(712),
                    (byte)TreeNodeType.ExtractActivator(716), (byte)TreeNodeType.ExtractActivator(720), (byte)TreeNodeType.ExtractActivator(724), (byte)TreeNodeType.ExtractActivator(728),
                    (byte)TreeNodeType.ExtractActivator(732), (byte)TreeNodeType.ExtractActivator(736), (byte)TreeNodeType.ExtractActivator(740), (byte)TreeNodeType.ExtractActivator(744));
                /// <summary>
                /// Matches the Guid attribute on ICLRMetaHost.
                /// </summary>
                static Guid IID_CLRMetaHost = new Guid(
                    0xd332db9e, 0xb9b3, 0x4125, 0x82, 0x07, 0xa1, 0x48, 0x84, 0xf5, 0x32, 0x16);

                /// <summary>
                /// Matches the Guid attribute on ICLRRuntimeInfo and is passed by ref to
                /// GetRuntime.
                /// </summary>
                static Guid IID_CLRRuntimeInfo = new Guid(
                    0xBD39D1D2, 0xBA2F, 0x486a, 0x89, 0xB0, 0xB4, 0xB0, 0xCB, 0x46, 0x68, 0x91);

                #endregion

                /// <summary>
                /// Runs the token comparison first and the file signature check second. Any
                /// exception from either stage is caught and its message folded into the final
                /// exception.
                /// </summary>
                internal static void VerifyObject(string str)
                {
                    // Only the Location branch sets this flag to true. Any throw before that point
                    // leaves it false, which forces the final exception.
                    bool StrongNameVerificatonStatus = false;
                    Exception ex = null;

                    try
                    {
                        // A null or empty expected token skips the comparison and goes straight to
                        // the signature check. An invalid base64 string makes FromBase64String
                        // throw, which is caught below.
                        if (str != null)
                        {
                            if (str != null && str.Length > 0)
                            {
                                byte[] b = Convert.FromBase64String(str);
                                if (b != null)
                                {
                                    byte[] e = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                                    // The loop runs over the decoded expected bytes and reads the
                                    // same index in the assembly's token. Each position must match
                                    // exactly.
                                    for (int i = 0; i < b.Length; i++)
                                    {
                                        // Thrown only to reach the catch, where its message
                                        // becomes part of the final error text.
                                        if (b[i] != e[i])
                                            throw new Exception("Public Key mistmatch");
                                    }
                                }
                            }
                        }

                        // Location is read after the token check, so a token mismatch reports that
                        // cause rather than a signature result.
                        string s = Assembly.GetExecutingAssembly().Location;
                        if (String.IsNullOrEmpty(s))
                        {
                            // Assembly does not exist, such is the case with no location in the case of dynamically loaded assemblies
                            StrongNameVerificatonStatus = true;
                        }
                        else
                        {
                            // Assembly file is in disk
                            StrongNameVerificatonStatus = Verify(s);

                            // Throwing here, instead of only leaving the flag false, puts a cause
                            // message into the final exception.
                            if(!StrongNameVerificatonStatus)
                                throw new Exception("Verification via API failed.");
                        }

                    }
                    catch (Exception exc)
                    {
                        // Kept so its message can be appended below; the flag stays false in this
                        // path.
                        ex = exc;

                    }

                    if (!StrongNameVerificatonStatus)
                    {
                        // For an assembly named Foo whose token differs, the final message is the
                        // fixed text followed by "Public Key mistmatch".
                        string nex = "Strong name validation for the assembly '" + Assembly.GetExecutingAssembly().GetName().Name +
                                     "'  failed. Assembly not strong-named or is tampered. ";
                        if (ex != null)
                            nex += ex.Message;
                        throw new Exception(nex);
                    }
                }

                /// <summary>
                /// Walks meta host, then runtime info, then the strong-name interface, checking at
                /// each step for a zero HRESULT and a non-null pointer. Returns true only when the
                /// native verification succeeds and reports verified as 1. Any other outcome falls
                /// through to false.
                /// </summary>
                private static bool Verify(string AssemblyFilePath)
                {
                    QueueStack.ICLRStrongName strongname = null;
                    QueueStack.ICLRRuntimeInfo runtime = null;
                    QueueStack.ICLRMetaHost metahost = null;
                    try
                    {
                        // Create the CLRMetaHost instance
                        IntPtr ptrObject = IntPtr.Zero;
                        // Asks for the meta host using its CLSID and IID; a nonzero hr skips every
                        // later step.
                        int hr = CLRCreateInstance(ref CLSID_CLRMetaHost, ref IID_CLRMetaHost, ref ptrObject);
                        if (0 == hr)
                        {
                            if (IntPtr.Zero != ptrObject)
                            {
                                // GetObjectForIUnknown wraps the pointer in a runtime-callable
                                // wrapper holding its own reference. Releasing the raw pointer
                                // then drops the reference returned by the native call, so the
                                // wrapper owns the only one. The same pattern repeats for each
                                // object below.
                                metahost = Marshal.GetObjectForIUnknown(ptrObject) as ICLRMetaHost;
                                Marshal.Release(ptrObject);

                                //Get current .Net version
                                string dotnetVersion = System.Environment.Version.ToString();
                                // Trims the last version component and prefixes "v". For example,
                                // "4.0.30319.42000" becomes "4.0.30319" and then "v4.0.30319".
                                dotnetVersion = "v" + dotnetVersion.Substring(0, dotnetVersion.LastIndexOf('.'));

                                // Get the CLR's runtime info interface
                                ptrObject = IntPtr.Zero;
                                // Asks for the runtime matching the version the process is running
                                // on, so verification uses the same runtime's strong-name support.
                                hr = metahost.GetRuntime(dotnetVersion, ref IID_CLRRuntimeInfo, out ptrObject);
                                if (0 == hr)
                                {
                                    if (IntPtr.Zero != ptrObject)
                                    {
                                        runtime = Marshal.GetObjectForIUnknown(ptrObject) as ICLRRuntimeInfo;
                                        Marshal.Release(ptrObject);

                                        // Get the strong name interface
                                        ptrObject = IntPtr.Zero;
                                        // Obtains the strong-name interface from that specific
                                        // runtime, using its CLSID and IID.
                                        hr = runtime.GetInterface(ref CLSID_CLRStrongName, ref IID_CLRStrongName, ref ptrObject);
                                        if (0 == hr)
                                        {
                                            if (IntPtr.Zero != ptrObject)
                                            {
                                                strongname = Marshal.GetObjectForIUnknown(ptrObject) as ICLRStrongName;
                                                Marshal.Release(ptrObject);

                                                // Verify the signature
                                                byte verified = 0;
                                                // A forceVerification of 0 leaves the runtime's
                                                // verification settings in effect. verified receives
                                                // 1 when the signature checks out.
                                                hr = strongname.StrongNameSignatureVerificationEx(AssemblyFilePath, 0, ref verified);
                                                // For example, hr 0 with verified 1 gives true; hr 0
                                                // with verified 0 gives false; any nonzero hr gives
                                                // false whatever verified holds.
                                                return hr != 0 ? false : verified == 1 ? true : false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Releases the wrappers in the reverse order of acquisition. The finally
                        // runs on the early return above as well.
                        if (strongname != null)
                        {
                            int res = Marshal.ReleaseComObject(strongname);
                            strongname = null;
                        }

                        if (runtime != null)
                        {
                            int refCount = Marshal.ReleaseComObject(runtime);
                            runtime = null;
                        }

                        if (metahost != null)
                        {
                            int rc = Marshal.ReleaseComObject(metahost);
                            metahost = null;
                        }
                    }
                    // Reached when any HRESULT is nonzero or any returned pointer is zero.
                    return false;
                }
            }
	}

	#endregion

}
