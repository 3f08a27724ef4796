/*
 * Checks whether this assembly's strong-name signature verifies. RebuildRegistry chooses the
 * checker. On a non-Mono runtime whose major version reaches a value read from AspectList's table,
 * DiskEditor performs the check through COM interfaces obtained from mscoree.dll, and it throws
 * when the check fails. Every other case goes to QueueStack's own DeployForm(string). DiskEditor's
 * static constructor reads its five GUIDs from the same table before any call. Many thresholds and
 * expected results in the check are also table values, so the outcome rests on those stored
 * numbers as well as on the code.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;

namespace SyroNor.Core.Plugin
{
    //Base class for strong name verification
    partial class QueueStack
    {
        #region Strong name API from mscoree.dll

        /// Use the StrongNameSignatureVerificationEx API to check for the
        /// strong-name signature   
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        internal static extern bool StrongNameSignatureVerificationEx(string assemblyName, [MarshalAs(UnmanagedType.U1)] bool forceVerification, [MarshalAs(UnmanagedType.U1)] ref bool wasVerified);
        #endregion
        /// Defaut Constructor
        public QueueStack()
        {
        }

        private void ConnectionResolver()
        {
        }

        private void ReduceOutline()
        {
        }

        private void ExtractTemplate()
        {
        }

        private void ToggleToolbar()
        {
        }

        private void GenerateDevice()
        {
        }

        private void DetachDeployment()
        {
        }

        private void DeleteToolbar()
        {
        }

        private void SelectActivator()
        {
        }

        private void SaveSelection()
        {
        }

        private void PrintPartition()
        {
        }

        private void CopyProject()
        {
        }

        private void ReduceTextFile()
        {
        }

        private void JoinProcess()
        {
        }

        private void DisableTemplate()
        {
        }

        private void EnableMethod()
        {
        }

        private void SplitNetwork()
        {
        }

        private void UpdateActivator()
        {
        }

        private void EditMethod()
        {
        }

        private void PublishView()
        {
        }

        private void ResolvePage()
        {
        }

        private void InsertNode()
        {
        }

        private void ListRegistry()
        {
        }

        private void ProcessFile()
        {
        }

        private void GenerateProcess()
        {
        }

        /// <summary>
        /// Type.GetType("Mono.Runtime") finds that type only on Mono, so the expression is 1 off
        /// Mono and 0 on it. The method returns whether that matches the Int32 at offset 480, so
        /// its meaning follows the stored value.
        /// </summary>
        private static bool IsMonoRuntime()
        {
            return (Type.GetType("Mono.Runtime") == null ? 1 : 0) == AspectList.DeployForm(480);
        }

        internal static void RebuildRegistry()
        {
            // This base64 token is passed unchanged to whichever checker runs. DiskEditor decodes
            // it and compares it byte by byte with this assembly's public key token.
            string name = "aWlImAWx5vA=";
            // The COM-based check runs only when the major version reaches the value at offset 484
            // and IsMonoRuntime returns false.
            if (Environment.Version.Major >= AspectList.DeployForm(484))
            {
                if (!IsMonoRuntime())
                {
                    QueueStack.DiskEditor.DeployForm(name);
                    // Returning here keeps the fallback below from running after DiskEditor
                    // passes. A failed check leaves by exception instead.
                    return;
                }
            }
            DeployForm(name);
        }

        /// <summary>
        /// DeployForm first compares the token and then calls VerifyStrongNameWithAPI. That method
        /// walks from the metahost to the runtime info and then to the strong-name interface.
        /// </summary>
        class DiskEditor
        {
            /// <summary>
            /// These are set only by the static constructor from AspectList's table, and they are
            /// passed by ref to CLRCreateInstance and the interface methods.
            /// </summary>
            static Guid clsidStrongName;
            static Guid iidStrongName;
            static Guid clsidMetaHost;
            static Guid iidMetaHost;
            static Guid iidRuntimeInfo;

            /// Host APIs from mscoree.dll
            [DllImport("mscoree.dll")]
            static extern int CLRCreateInstance(ref Guid clsid, ref Guid riid, ref IntPtr ppInterface);
            /// constructor
            public DiskEditor()
            {
            }

            /// <summary>
            /// Each GUID takes 44 bytes of the table, eleven Int32 values of four bytes each, which
            /// is why the offsets step 600, 644, 688, 732, 776.
            /// </summary>
            static DiskEditor()
            {
                clsidStrongName = ReadGuid(600);
                iidStrongName = ReadGuid(644);
                clsidMetaHost = ReadGuid(688);
                iidMetaHost = ReadGuid(732);
                iidRuntimeInfo = ReadGuid(776);
            }

            // Reads a Guid stored as eleven consecutive Int32 values in the data table.
            private static Guid ReadGuid(int offset)
            {
                // The casts keep only the low bits of each stored Int32: a uint, then two ushorts,
                // then eight bytes, matching the Guid(uint, ushort, ushort, byte×8) constructor. A
                // stored 0x1234ABCD at offset + 4 becomes 0xABCD.
                return new Guid((uint)AspectList.DeployForm(offset), (ushort)AspectList.DeployForm(offset + 4), (ushort)AspectList.DeployForm(offset + 8),
                    (byte)AspectList.DeployForm(offset + 12), (byte)AspectList.DeployForm(offset + 16), (byte)AspectList.DeployForm(offset + 20),
                    (byte)AspectList.DeployForm(offset + 24), (byte)AspectList.DeployForm(offset + 28), (byte)AspectList.DeployForm(offset + 32),
                    (byte)AspectList.DeployForm(offset + 36), (byte)AspectList.DeployForm(offset + 40));
            }

            internal static void DeployForm(string name)
            {
                // flag starts from the byte at offset 548 and keeps it if an exception occurs
                // before reassignment. Only flag, not the exception, decides whether the method
                // throws at the end.
                bool flag = (byte)AspectList.DeployForm(548) != 0;
                Exception e = null;
                try
                {
                    //if we have a token then compare it with the public key token of
                    //this assembly
                    if (name != null && name.Length > AspectList.DeployForm(552))
                    {
                        // An invalid base64 string raises FormatException. The loop start and step
                        // come from offsets 556 and 560, and an index past either array also
                        // throws. All of these land in the catch below.
                        byte[] clt = Convert.FromBase64String(name);
                        if (clt != null)
                        {
                            //get the public key token of this assembly
                            byte[] publicKeyToken = typeof(QueueStack.DiskEditor).Assembly.GetName().GetPublicKeyToken();

                            //compare the supplied token to the public key token of
                            //this assembly
                            for (int i = AspectList.DeployForm(556); i < clt.Length; i += AspectList.DeployForm(560))
                            {
                                // A differing byte throws. The catch stores that exception so its
                                // message joins the final error text.
                                if (clt[i]
                                    != publicKeyToken[i])
                                    throw new Exception("Public Key mistmatch");
                            }
                        }
                    }

                    //skip check for compact format
                    string path = typeof(QueueStack.DiskEditor).Assembly.Location;
                    // Assembly.Location is empty for an assembly loaded from bytes, so there is no
                    // file for the native check. The result then comes from the byte at offset
                    // 564.
                    if (path == null || path.Length == 0)
                    {
                        flag = (byte)AspectList.DeployForm(564) != 0;
                    }
                    else
                    {
                        //Check for the strong name properly signed.
                        flag = VerifyStrongNameWithAPI(path);

                        //check  for any errors
                        if (!flag) throw new Exception("Verification via API failed.");
                    }
                }
                catch (Exception anyExcepiton)
                {
                    // Catching everything puts all failures on one path: the exception text is
                    // kept for the message, and flag decides below.
                    e = anyExcepiton;
                }

                //Is the Strong name signature validated properly.
                if (!flag)
                {
                    // The text names the assembly and, when an exception was caught, adds that
                    // exception's message.
                    string errMsg = "Strong name validation for the assembly '" +
                        typeof(QueueStack.DiskEditor).Assembly.GetName().Name +
                        "'  failed. Assembly not strong-named or is tampered. ";
                    //throw if there was an error verifying the strong name
                    if (e != null) errMsg += e.Message;

                    throw new Exception(errMsg);
                }
            }
            //calls the strongname API methods and verifies the strongname
            private static bool VerifyStrongNameWithAPI(string name)
            {
                // These are declared before the try so the finally block can release whichever
                // wrappers were obtained.
                QueueStack.DiskEditor.MenuItemConverter metaHost = null;
                AspectTree runtimeInfo = null;
                StoreContext strongName = null;
                try
                {
                    IntPtr unknown = IntPtr.Zero;

                    //create the metahost
                    int result = CLRCreateInstance(ref clsidMetaHost, ref iidMetaHost, ref unknown);
                    // Each stage continues only on a zero (S_OK) result and a non-null pointer.
                    // Any other outcome falls out of the nested ifs to the value at offset 596.
                    if (result == 0)
                    {
                        //get the metahost as an object implementing 
                        //the IMetaHost interface
                        if (unknown != IntPtr.Zero)
                        {
                            metaHost = Marshal.GetObjectForIUnknown(unknown) as QueueStack.DiskEditor.MenuItemConverter;
                            // The runtime callable wrapper holds its own reference, so the
                            // reference that came with the raw pointer is released at once. The
                            // same pattern repeats for each interface.
                            int refCount1 = Marshal.Release(unknown);
                            //get the clr version of the current executing runtime
                            string version = Environment.Version.ToString();
                            //append v
                            version = "v" + version.Substring(AspectList.DeployForm(568), version.LastIndexOf((char)AspectList.DeployForm(572)));

                            //get the runtime information for the requested runtime version
                            unknown = IntPtr.Zero;
                            // The version text comes from Environment.Version.ToString(), such as
                            // "4.0.30319.42000". Substring's second argument is a length, so the
                            // slice starts at the index from offset 568 and is as long as the
                            // position of the last stored separator from offset 572. DeployForm is
                            // MenuItemConverter's first slot and returns the runtime-info
                            // interface.
                            result = metaHost.DeployForm(version, ref iidRuntimeInfo, out unknown);
                            if (result == 0)
                            {

                                //query the IRuntimeInfo interface
                                if (unknown != IntPtr.Zero)
                                {
                                    runtimeInfo = Marshal.GetObjectForIUnknown(unknown) as QueueStack.DiskEditor.AspectTree;
                                    int refCount2 = Marshal.Release(unknown);

                                    //get the strong name interface
                                    unknown = IntPtr.Zero;
                                    // DeleteToolbar is AspectTree's seventh slot. It returns the
                                    // strong-name interface for the given class and interface IDs.
                                    result = runtimeInfo.DeleteToolbar(
                                        ref clsidStrongName, ref iidStrongName,
                                        ref unknown);
                                    if (result == 0)
                                    {
                                        if (unknown != IntPtr.Zero)
                                        {
                                            strongName = Marshal.GetObjectForIUnknown(unknown) as QueueStack.DiskEditor.StoreContext;
                                            int refCount3 = Marshal.Release(unknown);

                                            //call the strongname verification API
                                            byte verified = (byte)AspectList.DeployForm(576);
                                            // InsertNode is StoreContext's 21st slot. It receives
                                            // the path, a byte from offset 580 and verified, which
                                            // is preset from offset 576. A nonzero result returns
                                            // whether offset 592 is nonzero. Otherwise the method
                                            // compares verified with offset 584 and compares that
                                            // 0/1 outcome with offset 588.
                                            result = strongName.InsertNode(name, (byte)AspectList.DeployForm(580), ref verified);

                                            //return true if the stronname is signed correctly
                                            return result != 0
                                                ? AspectList.DeployForm(592) != 0
                                                : (verified == AspectList.DeployForm(584) ? 1 : 0) == AspectList.DeployForm(588);

                                        }//success getting the strong name interface
                                    }//success querying the strong name interface
                                }//success getting the IRuntimeInfo
                            }//sucess getting the run time info for the version
                        }//success getting the metahost
                    }//success creating the meta host
                }
                finally
                {
                    //do this in all cases to clean up the com objects
                    if (strongName != null)
                    {
                        // The wrappers are released in reverse order of acquisition, and this runs
                        // on every exit, including the return above.
                        int refCount4 = Marshal.ReleaseComObject(strongName);
                        strongName = null;
                    }
                    if (runtimeInfo != null)
                    {
                        int refCount5 = Marshal.ReleaseComObject(runtimeInfo);
                        runtimeInfo = null;
                    }
                    if (metaHost != null)
                    {
                        Marshal.ReleaseComObject(metaHost);
                        metaHost = null;
                    }
                }
                // This is reached only when a creation or query step failed or gave a null
                // pointer.
                return AspectList.DeployForm(596) != 0;
            }

            private class ClientInvoker
            {
                public ClientInvoker()
                {
                }
            }

            /// <summary>
            /// PreserveSig returns each HRESULT as an int instead of throwing. Calls dispatch by
            /// vtable position after the three IUnknown methods, so members must keep this order
            /// and count even where they are never called.
            /// </summary>
            [ComImport, Guid("D332DB9E-B9B3-4125-8207-A14884F53216"),
                    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            interface MenuItemConverter
            {
                [PreserveSig()]
                int DeployForm(string fontList, ref Guid windowSet, out IntPtr parentUserData);
                [PreserveSig()]
                int ReduceOutline(string fontList, StringBuilder windowSet, ref uint parentUserData);
                [PreserveSig()]
                int ExtractTemplate();
                [PreserveSig()]
                int ToggleToolbar();
                [PreserveSig()]
                int GenerateDevice();
                [PreserveSig()]
                int DetachDeployment();
                [PreserveSig()]
                int DeleteToolbar();
            }

            /// <summary>
            /// Only DeleteToolbar is called, and the six members before it hold its seventh
            /// position.
            /// </summary>
            [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
                    Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
            interface AspectTree
            {
                [PreserveSig()]
                int DeployForm();
                [PreserveSig()]
                int ReduceOutline();
                [PreserveSig()]
                int ExtractTemplate();
                [PreserveSig()]
                int ToggleToolbar();
                [PreserveSig()]
                int GenerateDevice();
                [PreserveSig()]
                int DetachDeployment();
                [PreserveSig()]
                int DeleteToolbar(
                ref Guid fontList,
                ref Guid windowSet,
                ref IntPtr parentUserData
                );
                [PreserveSig()]
                int SelectActivator();
                [PreserveSig()]
                int SaveSelection();
                [PreserveSig()]
                int PrintPartition();
                [PreserveSig()]
                int CopyProject();
                [PreserveSig()]
                int ReduceTextFile();
            }

            /// <summary>
            /// Only InsertNode is called, and the twenty members before it fix its position at the
            /// 21st slot.
            /// </summary>
            [ComImport, Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D"),
                    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            interface StoreContext
            {
                [PreserveSig()]
                int DeployForm();
                [PreserveSig()]
                int ReduceOutline();
                [PreserveSig()]
                int ExtractTemplate();
                [PreserveSig()]
                int ToggleToolbar();
                [PreserveSig()]
                int GenerateDevice();
                [PreserveSig()]
                int DetachDeployment();
                [PreserveSig()]
                int DeleteToolbar();
                [PreserveSig()]
                int SelectActivator();
                [PreserveSig()]
                int SaveSelection();
                [PreserveSig()]
                int PrintPartition();
                [PreserveSig()]
                int CopyProject();
                [PreserveSig()]
                int ReduceTextFile();
                [PreserveSig()]
                int JoinProcess();
                [PreserveSig()]
                int DisableTemplate();
                [PreserveSig()]
                int EnableMethod();
                [PreserveSig()]
                int SplitNetwork();
                [PreserveSig()]
                int UpdateActivator();
                [PreserveSig()]
                int EditMethod();
                [PreserveSig()]
                int PublishView();
                [PreserveSig()]
                int ResolvePage();
                [PreserveSig()]
                int InsertNode(
                string fontList,
                byte windowSet,
                ref byte parentUserData
                );
                [PreserveSig()]
                int ListRegistry();
                [PreserveSig()]
                int ProcessFile();
                [PreserveSig()]
                int GenerateProcess();
                [PreserveSig()]
                int RebuildRegistry();
            }
        }
    }
}
