/*
 * Checks at run time that the executing assembly's strong name holds, by calling into the native
 * CLR through COM. VerifyPublicKey first compares selected bytes of an expected Base64 token with
 * the assembly's public key token. When the assembly has a file path, it then hands that path to
 * VerifyWithClrHost. That method walks a chain of COM objects: CLRCreateInstance yields a host
 * factory, the factory yields runtime info for the current version, and that yields the verifier
 * whose VerifyStrongName checks the file. The identifiers for the chain are static fields that the
 * static constructor fills from ResourceBlob, and any failure ends in one exception naming the
 * assembly.
 */
using System;
using System.ComponentModel.Composition;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Growl.Holders
{
    internal sealed partial class StrongNameGuard
    {
        private sealed class NativeVerifier
        {
		    /// <summary>
		    /// These identifiers are set only in the static constructor and passed by ref to native
		    /// calls, which a readonly static field would not allow outside that constructor.
		    /// </summary>
		    private static System.Guid ClsidStrongName;

		    private static System.Guid IidStrongName;

		    private static System.Guid ClsidMetaHost;

		    private static System.Guid IidMetaHost;

		    private static System.Guid IidRuntimeInfo;

		    /// <summary>
		    /// Returns an HRESULT where zero means success; on success the ref pointer holds an
		    /// interface pointer carrying one reference for the caller.
		    /// </summary>
		    [DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
			private static extern int CreateClrInstance(ref Guid clsId, ref Guid riid, ref IntPtr instance);

            public NativeVerifier() {}

            /// <summary>
            /// Builds each Guid from eleven 4-byte reads laid out as a uint, two ushorts and eight
            /// bytes, each truncated by its cast. For example, ClsidStrongName uses offsets 536
            /// through 576, and the next identifier starts 44 bytes later at 580. This runs before
            /// the first static member access, so both verify methods see filled fields.
            /// </summary>
            static NativeVerifier()
            {
                ClsidStrongName = new System.Guid(
                    (uint)ResourceBlob.ReadInt32(536), (ushort)ResourceBlob.ReadInt32(540), (ushort)ResourceBlob.ReadInt32(544),
                    (byte)ResourceBlob.ReadInt32(548), (byte)ResourceBlob.ReadInt32(552), (byte)ResourceBlob.ReadInt32(556), (byte)ResourceBlob.ReadInt32(560),
                    (byte)ResourceBlob.ReadInt32(564), (byte)ResourceBlob.ReadInt32(568), (byte)ResourceBlob.ReadInt32(572), (byte)ResourceBlob.ReadInt32(576));
                IidStrongName = new System.Guid(
                    (uint)ResourceBlob.ReadInt32(580), (ushort)ResourceBlob.ReadInt32(584), (ushort)ResourceBlob.ReadInt32(588),
                    (byte)ResourceBlob.ReadInt32(592), (byte)ResourceBlob.ReadInt32(596), (byte)ResourceBlob.ReadInt32(600), (byte)ResourceBlob.ReadInt32(604),
                    (byte)ResourceBlob.ReadInt32(608), (byte)ResourceBlob.ReadInt32(612), (byte)ResourceBlob.ReadInt32(616), (byte)ResourceBlob.ReadInt32(620));
                ClsidMetaHost = new System.Guid(
                    (uint)ResourceBlob.ReadInt32(624), (ushort)ResourceBlob.ReadInt32(628), (ushort)ResourceBlob.ReadInt32(632),
                    (byte)ResourceBlob.ReadInt32(636), (byte)ResourceBlob.ReadInt32(640), (byte)ResourceBlob.ReadInt32(644), (byte)ResourceBlob.ReadInt32(648),
                    (byte)ResourceBlob.ReadInt32(652), (byte)ResourceBlob.ReadInt32(656), (byte)ResourceBlob.ReadInt32(660), (byte)ResourceBlob.ReadInt32(664));
                IidMetaHost = new System.Guid(
                    (uint)ResourceBlob.ReadInt32(668), (ushort)ResourceBlob.ReadInt32(672), (ushort)ResourceBlob.ReadInt32(676),
                    (byte)ResourceBlob.ReadInt32(680), (byte)ResourceBlob.ReadInt32(684), (byte)ResourceBlob.ReadInt32(688), (byte)ResourceBlob.ReadInt32(692),
                    (byte)ResourceBlob.ReadInt32(696), (byte)ResourceBlob.ReadInt32(700), (byte)ResourceBlob.ReadInt32(704), (byte)ResourceBlob.ReadInt32(708));
                IidRuntimeInfo = new System.Guid(
                    (uint)ResourceBlob.ReadInt32(712), (ushort)ResourceBlob.ReadInt32(716), (ushort)ResourceBlob.ReadInt32(720),
                    (byte)ResourceBlob.ReadInt32(724), (byte)ResourceBlob.ReadInt32(728), (byte)ResourceBlob.ReadInt32(732), (byte)ResourceBlob.ReadInt32(736),
                    (byte)ResourceBlob.ReadInt32(740), (byte)ResourceBlob.ReadInt32(744), (byte)ResourceBlob.ReadInt32(748), (byte)ResourceBlob.ReadInt32(752));
            }

		    /// <summary>
		    /// Throws when validation fails and returns quietly otherwise; a null expectedToken
		    /// skips the token comparison and goes straight to the file check.
		    /// </summary>
		    internal static void VerifyPublicKey(string expectedToken){
			    // Starting value read from the blob; it stands only if nothing later assigns
			    // verified, as when an exception is thrown before the path check.
			    bool verified = (byte)ResourceBlob.ReadInt32(484) != 0;
			    Exception ex = null;
			    try
				{
					if (expectedToken != null)
					{
						// The token is decoded only when its length exceeds a blob-defined
						// threshold; shorter tokens skip the byte comparison.
						if (expectedToken.Length > ResourceBlob.ReadInt32(488))
						{
							byte[] expectedTokenBytes = Convert.FromBase64String(expectedToken);
							if (expectedTokenBytes != null)
							{
								byte[] public_key_token_as_binary = System.Reflection.Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
								// Start index and step come from the blob, so only the bytes at
								// those positions are compared, and the bound is the decoded
								// token's length rather than that of the assembly's token.
								for (int index = ResourceBlob.ReadInt32(492); index < expectedTokenBytes.Length; index = index + ResourceBlob.ReadInt32(496))
								{
									// The thrown exception lands in the catch below, whose message
									// is appended only if verified ends false.
									if (expectedTokenBytes[index] != public_key_token_as_binary[index])
										throw new System.Exception("Public Key mistmatch");
								}
							}
						}
					}
					// Location is empty for an assembly loaded from a byte array, leaving no file
					// to pass to the native verifier.
					string assemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
					if ((assemblyPath == null) || (assemblyPath.Length == 0))
					{
						verified = (byte)ResourceBlob.ReadInt32(500) != 0;
					}
					else
					{
						// A false result becomes an exception so its text joins the final message.
						verified = VerifyWithClrHost(assemblyPath);
						if (!verified)
						{
							throw new System.Exception("Verification via API failed.");
						}
					}
				}
			    catch (System.Exception exIn)
			    {
				    ex = exIn;
			    }
			    // Caught exceptions surface only through this check, so the outcome rests on
			    // verified, not on whether anything was caught.
			    if (!verified)
			    {
				    string message = "Strong name validation for the assembly '" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + "'  failed. Assembly not strong-named or is tampered. ";
				    if (ex != null)
					    message += ex.Message;
				    throw new Exception(message);
			    }
		    }

            /// <summary>
            /// Returns the native verdict when every COM step succeeds, or the blob fallback at the
            /// end when an HRESULT is nonzero or a pointer comes back zero. Each interface lives in
            /// a runtime callable wrapper, and the finally block releases them in reverse order of
            /// acquisition, even on early return or exception.
            /// </summary>
            private static bool VerifyWithClrHost(string assemblyPath)
            {
                IRuntimeHostFactory metaHost = null;
                IRuntimeInfoProvider runtimeInfo = null;
                IStrongNameVerifier strongName = null;
                try
                {
                    IntPtr pointer = IntPtr.Zero;
                    int result = CreateClrInstance(ref ClsidMetaHost, ref IidMetaHost, ref pointer);
                    if (result == 0 && pointer != IntPtr.Zero)
                    {
                        // The as-cast on a ComImport interface queries for the IID in its Guid
                        // attribute; the wrapper takes its own reference, so the raw pointer's
                        // reference is dropped next.
                        metaHost = Marshal.GetObjectForIUnknown(pointer) as IRuntimeHostFactory;
                        Marshal.Release(pointer);
                        string version = Environment.Version.ToString();
                        // The runtime version string is cut at the last occurrence of a character
                        // read from the blob and prefixed with "v" to form the version name
                        // GetRuntime takes.
                        version = "v" + version.Substring(ResourceBlob.ReadInt32(504), version.LastIndexOf((char)ResourceBlob.ReadInt32(508)));
                        pointer = IntPtr.Zero;
                        result = metaHost.GetRuntime(version, ref IidRuntimeInfo, out pointer);
                        if (result == 0 && pointer != IntPtr.Zero)
                        {
                            runtimeInfo = Marshal.GetObjectForIUnknown(pointer) as IRuntimeInfoProvider;
                            Marshal.Release(pointer);
                            // Cleared before the ref call, so a call that writes nothing leaves
                            // zero, which the check below rejects.
                            pointer = IntPtr.Zero;
                            result = runtimeInfo.GetRuntimeInterface(ref ClsidStrongName, ref IidStrongName, ref pointer);
                            if (result == 0 && pointer != IntPtr.Zero)
                            {
                                strongName = Marshal.GetObjectForIUnknown(pointer) as IStrongNameVerifier;
                                Marshal.Release(pointer);
                                // Seeded from the blob, then overwritten by the native call
                                // through the ref.
                                byte wasVerified = (byte)ResourceBlob.ReadInt32(512);
                                result = strongName.VerifyStrongName(assemblyPath, (byte)ResourceBlob.ReadInt32(516), ref wasVerified);
                                // A failing HRESULT returns a blob-defined value instead of
                                // reading wasVerified.
                                if (result != 0)
                                    return ResourceBlob.ReadInt32(528) != 0;
                                // Matches wasVerified against one blob value, turns the match into
                                // 1 or 0 and compares that with another blob value to get the
                                // result.
                                return (wasVerified == ResourceBlob.ReadInt32(520) ? 1 : 0) == ResourceBlob.ReadInt32(524);
                            }
                        }
                    }
                }
                finally
                {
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
                // Reached only when one of the three acquisition steps fails.
                return ResourceBlob.ReadInt32(532) != 0;
            }

		    /// <summary>
		    /// PreserveSig makes each method return the raw HRESULT instead of throwing. The
		    /// ComSlot placeholders hold vtable positions so that VerifyStrongName sits in the
		    /// twenty-first slot, and removing or reordering any of them would route the call to a
		    /// different native method.
		    /// </summary>
		    [ComImportAttribute()]
            [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
            [GuidAttribute("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")]
		    private interface IStrongNameVerifier
		    {
			    [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot01();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot02();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot03();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot04();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot05();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot06();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot07();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot08();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot09();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot10();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot11();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot12();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot13();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot14();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot15();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot16();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot17();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot18();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot19();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot20();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int VerifyStrongName(string filePath, [MarshalAs(UnmanagedType.U1)] byte forceVerification, ref byte wasVerified);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot22();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot23();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot24();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot25();
            }

            /// <summary>
            /// Only GetRuntime, in the first slot, is called here; the other members keep the
            /// vtable layout.
            /// </summary>
            [ComImportAttribute()]
            [GuidAttribute("D332DB9E-B9B3-4125-8207-A14884F53216")]
            [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
		    private interface IRuntimeHostFactory
		    { 
			    [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetRuntime(string version, ref Guid riid, out IntPtr runtime);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetRuntimeVersion(string filePath, StringBuilder buffer, ref uint bufferLength);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot03();         

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot04();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot05();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot06();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot07();
		    }

		    /// <summary>
		    /// Six placeholders put GetRuntimeInterface in the seventh slot, the only one called
		    /// here.
		    /// </summary>
		    [ComImport()]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
		    private interface IRuntimeInfoProvider
		    {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot01();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot02();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot03();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot04();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot05();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot06();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GetRuntimeInterface(ref Guid clsid, ref Guid riid, ref IntPtr instance);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot08();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot09();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot10();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot11();

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ComSlot12();
            }
        }
    }
}
