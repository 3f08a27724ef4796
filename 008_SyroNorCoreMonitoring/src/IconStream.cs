/*
 * Checks the strong-name signature of the running assembly and throws when the check fails.
 * ResolveAssembly chooses the route. When a value derived from AssistantEditor reaches a table
 * threshold and CheckRuntime returns false, PaneManager runs its checks. It compares an expected
 * public key with the assembly's key, then verifies the file's signature through CLRCreateInstance
 * and three COM interfaces declared below. Otherwise the same encoded key goes to this class's
 * one-argument ExtractActivator. PaneManager's five GUIDs are read from FunctionManager's number
 * table in its static constructor, so that table must be readable before the first check.
 */
namespace SyroNor.Core.Monitoring
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Runtime.ExceptionServices;
    using System.Text;


    internal sealed partial class IconStream
    {
    
        /// <summary>
        /// Direct import of StrongNameSignatureVerificationEx from mscoree. The two flags are
        /// marshalled as single bytes to match that function's BOOLEAN parameters, and wasVerified
        /// reports whether verification was actually performed.
        /// </summary>
        [DllImport("mscoree.dll", EntryPoint = "StrongNameSignatureVerificationEx", CharSet = CharSet.Unicode)]
        internal static extern bool ExtractActivator(string filePath, [MarshalAs(UnmanagedType.U1)] bool forceVerification, [MarshalAs(UnmanagedType.U1)] ref bool wasVerified);

        /// <summary>
        /// Looks up the name Mono.Runtime through DialogTree and turns its reference comparison
        /// with XmlFileProvider.idDisposed into 1 or 0. It returns whether that number equals a
        /// value from the table.
        /// </summary>
        private static bool CheckRuntime()
        {
            return (ReferenceEquals(DialogTree.ExtractActivator("Mono.Runtime"), XmlFileProvider.idDisposed) ? 1 : 0) == FunctionManager.ExtractActivator(4248);
        }

        internal static void ResolveAssembly()
        {
            string idDisposed;
            
             // The expected key stays encoded here; PaneManager turns it into bytes through
             // SymbolService before comparing.
             idDisposed = "aWlImAWx5vA=";
		
                 // Both conditions must hold for the PaneManager check. The early return keeps the
                 // fallback call below from also running.
                 if (ProcessStream.ExtractActivator(AssistantEditor.ExtractActivator()) >= FunctionManager.ExtractActivator(4252))
                 {
                     if (!CheckRuntime())
                     {
                         PaneManager.ExtractActivator(idDisposed);
        
                         return;
                     }
                 }
          
            ExtractActivator(idDisposed);
        
        }

        /// <summary>
        /// Holds the GUIDs and COM declarations for the verification route. Its static constructor
        /// fills all five GUIDs before ExtractActivator or VerifyStrongName can read them.
        /// </summary>
        private sealed class PaneManager
        {
            /// <summary>
            /// idDisposed and rootLock are the class and interface IDs passed to FindIcon.
            /// syncObjectHandle and previousCancel go to CLRCreateInstance, and userDataSet is the
            /// interface ID for the runtime request.
            /// </summary>
            private static Guid idDisposed;
            private static Guid rootLock;
            private static Guid syncObjectHandle;
            private static Guid previousCancel;
            private static Guid userDataSet;

            /// <summary>
            /// CLRCreateInstance returns an HRESULT, zero on success, and writes the new interface
            /// pointer into instance.
            /// </summary>
            [DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
            private static extern int ExtractActivator(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);

            static PaneManager()
            {
                // Each GUID spans eleven 4-byte table entries, 44 bytes in all, which is why the
                // offsets step by 44: 4368, 4412, 4456, 4500, 4544.
                idDisposed = ReadGuid(4368);
                rootLock = ReadGuid(4412);
                syncObjectHandle = ReadGuid(4456);
                previousCancel = ReadGuid(4500);
                userDataSet = ReadGuid(4544);
            }

            private static Guid ReadGuid(int offset)
            {
                // Reads eleven consecutive int entries and narrows them to the uint, two ushort
                // and eight byte parts of the Guid constructor. For example, offset 4368 reads the
                // entries at 4368, 4372 and so on up to 4408.
                return new Guid(
                    (uint)FunctionManager.ExtractActivator(offset),
                    (ushort)FunctionManager.ExtractActivator(offset + 4),
                    (ushort)FunctionManager.ExtractActivator(offset + 8),
                    (byte)FunctionManager.ExtractActivator(offset + 12),
                    (byte)FunctionManager.ExtractActivator(offset + 16),
                    (byte)FunctionManager.ExtractActivator(offset + 20),
                    (byte)FunctionManager.ExtractActivator(offset + 24),
                    (byte)FunctionManager.ExtractActivator(offset + 28),
                    (byte)FunctionManager.ExtractActivator(offset + 32),
                    (byte)FunctionManager.ExtractActivator(offset + 36),
                    (byte)FunctionManager.ExtractActivator(offset + 40));
            }

            /// <summary>
            /// Runs the key comparison and then the signature check, and throws if verified is
            /// false at the end. Exceptions raised inside are kept in error and appended to the
            /// final message rather than escaping on their own.
            /// </summary>
            internal static void ExtractActivator(string e)
            {
                // The initial result comes from the table. It stays in effect if an exception
                // fires before either assignment below.
                bool verified = (byte)FunctionManager.ExtractActivator(4316) != 0;
                Exception error = EditorList.idDisposed;
                try
                {
                    if (e != null)
                    {
                        // The key comparison runs only for a non-null e longer than the table
                        // threshold, and only when SymbolService yields a byte array.
                        if (ControlResolver.ExtractActivator(e) > FunctionManager.ExtractActivator(4320))
                        {
                            byte[] expectedKey = SymbolService.ExtractActivator(e);
                            if (expectedKey != null)
                            {
                                byte[] actualKey = OutlineResolver.ExtractActivator(IconProvider.ExtractActivator(PathDictionary.ExtractActivator()));
                                int index = FunctionManager.ExtractActivator(4324);
                                // Walks the expected key by a step size also read from the table.
                                // A shorter actual key makes the indexer throw, and the catch
                                // below records that exception.
                                while (index < (int)StoreSite.ExtractActivator(expectedKey))
                                {
                                    if (expectedKey[index] != actualKey[index])
                                    {
                                        // This is thrown inside the try, so it is caught below and
                                        // kept in error.
                                        throw DatabaseOptions.ExtractActivator("Public Key mistmatch");
                                    }
                                    index += FunctionManager.ExtractActivator(4328);
                                }
                            }
                        }
                    }
                    string location = ContextType.ExtractActivator(PathDictionary.ExtractActivator());
                    // With no file location, signature verification is skipped and the result
                    // comes from the table.
                    if (location == null || ControlResolver.ExtractActivator(location) == 0)
                    {
                        verified = (byte)FunctionManager.ExtractActivator(4332) != 0;
                    }
                    else
                    {
                        // A false result from the COM route throws here so that the catch keeps an
                        // explanatory message.
                        verified = VerifyStrongName(location);
                        if (!verified)
                        {
                            throw DatabaseOptions.ExtractActivator("Verification via API failed.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if (!verified)
                {
                    // The message names the assembly via SelectionSet. When an exception was
                    // caught, PaneService appends PcitureProvider's text for it.
                    string message = DirectoryType.ExtractActivator("Strong name validation for the assembly '", SelectionSet.ExtractActivator(IconProvider.ExtractActivator(PathDictionary.ExtractActivator())), "'  failed. Assembly not strong-named or is tampered. ");
                    if (error != null)
                    {
                        message = PaneService.ExtractActivator(message, PcitureProvider.ExtractActivator(error));
                    }
                    throw DatabaseOptions.ExtractActivator(message);
                }
            }

            /// <summary>
            /// Calls CLRCreateInstance for the first interface, asks that interface for a runtime
            /// by version, asks the runtime for the strong-name interface, then calls its
            /// verification slot on the file. Each step proceeds only on HRESULT 0 and a non-zero
            /// pointer. Any other outcome drops through the finally to the table default at the
            /// end.
            /// </summary>
            private static bool VerifyStrongName(string filePath)
            {
                RegistryEventArgs metaHost = null;
                ViewList runtimeInfo = null;
                SelectionHelper strongName = null;
                try
                {
                    // One pointer variable is reused for all three steps and reset to zero before
                    // each call. A call that fails without writing it therefore leaves zero, not
                    // the previous pointer, for the next check.
                    IntPtr pointer = IntPtr.Zero;
                    int result = ExtractActivator(ref syncObjectHandle, ref previousCancel, ref pointer);
                    if (result == 0)
                    {
                        if (EditorTable.ExtractActivator(pointer, IntPtr.Zero))
                        {
                            // The raw pointer is turned into the typed interface through
                            // AssemblyEventArgs and then passed to FileHelper; from here on only
                            // the typed wrapper is used.
                            metaHost = AssemblyEventArgs.ExtractActivator(pointer) as RegistryEventArgs;
                            FileHelper.ExtractActivator(pointer);
                            string version = NodeList.ExtractActivator(AssistantEditor.ExtractActivator());
                            // ActionConverter cuts the version text between a table start offset
                            // and the position ResourceStream finds for a table character. The
                            // result is prefixed with v, the form the runtime request takes, such
                            // as v4.0.30319.
                            version = PaneService.ExtractActivator("v", ActionConverter.ExtractActivator(version, FunctionManager.ExtractActivator(4336), ResourceStream.ExtractActivator(version, (char)FunctionManager.ExtractActivator(4340))));
                            pointer = IntPtr.Zero;
                            result = metaHost.ExtractActivator(version, ref userDataSet, out pointer);
                            if (result == 0)
                            {
                                if (EditorTable.ExtractActivator(pointer, IntPtr.Zero))
                                {
                                    runtimeInfo = AssemblyEventArgs.ExtractActivator(pointer) as ViewList;
                                    FileHelper.ExtractActivator(pointer);
                                    pointer = IntPtr.Zero;
                                    // FindIcon is the seventh slot of ViewList and receives the
                                    // class and interface IDs held in idDisposed and rootLock.
                                    result = runtimeInfo.FindIcon(ref idDisposed, ref rootLock, ref pointer);
                                    if (result == 0)
                                    {
                                        if (EditorTable.ExtractActivator(pointer, IntPtr.Zero))
                                        {
                                            strongName = AssemblyEventArgs.ExtractActivator(pointer) as SelectionHelper;
                                            FileHelper.ExtractActivator(pointer);
                                            // wasVerified starts at a table value and is
                                            // overwritten by the native call.
                                            byte wasVerified = (byte)FunctionManager.ExtractActivator(4344);
                                            // NavigateBookmark is the 21st slot of
                                            // SelectionHelper; the members declared before it fix
                                            // that position.
                                            result = strongName.NavigateBookmark(filePath, (byte)FunctionManager.ExtractActivator(4348), ref wasVerified);
                                            // A failing HRESULT yields a table value. Otherwise
                                            // wasVerified is compared to one table value, that 0
                                            // or 1 outcome is compared to another, and the
                                            // resulting int is tested for non-zero.
                                            return (result != 0
                                                ? FunctionManager.ExtractActivator(4360)
                                                : ((wasVerified == FunctionManager.ExtractActivator(4352) ? 1 : 0) == FunctionManager.ExtractActivator(4356) ? 1 : 0)) != 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Wrappers are released through FormList in reverse order of creation and then
                    // cleared. Each is null-checked because the chain can stop at any step.
                    if (strongName != null)
                    {
                        FormList.ExtractActivator(strongName);
                        strongName = null;
                    }
                    if (runtimeInfo != null)
                    {
                        FormList.ExtractActivator(runtimeInfo);
                        runtimeInfo = null;
                    }
                    if (metaHost != null)
                    {
                        FormList.ExtractActivator(metaHost);
                        metaHost = null;
                    }
                }
                // Reached only when some step in the chain did not succeed.
                return FunctionManager.ExtractActivator(4364) != 0;
            }

            /// <summary>
            /// Declares vtable slots in order, and PreserveSig makes each return the raw HRESULT
            /// instead of throwing. Only the first slot is called. The other members hold places,
            /// so removing or reordering any of them shifts the slot that gets called.
            /// </summary>
            [ComImport]
            [Guid("D332DB9E-B9B3-4125-8207-A14884F53216")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface RegistryEventArgs
            {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ExtractActivator(string version, ref Guid interfaceId, out IntPtr runtime);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DetachIcon(string filePath, StringBuilder buffer, ref uint bufferLength);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int TestProcess();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int OrderStore();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DisconnectToolbar();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DeployProject();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int FindIcon();
            }

            /// <summary>
            /// The same slot rule applies here: twenty members precede NavigateBookmark, the only
            /// one called.
            /// </summary>
            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")]
            private interface SelectionHelper
            {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ExtractActivator();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DetachIcon();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int TestProcess();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int OrderStore();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DisconnectToolbar();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DeployProject();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int FindIcon();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CleanResource();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int InsertQueue();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int BatchBuildDatabase();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SaveOutline();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SelectEditor();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int RegisterDrive();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int JoinAssembly();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int UpdateXmlFile();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CleanFile();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SplitResource();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int IncreaseSolution();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int OpenActivator();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ReplacePackage();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int NavigateBookmark(string filePath, byte forceVerification, ref byte wasVerified);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ExitImage();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CloneDrive();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CloneTextFile();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CheckPartition();
            }

            /// <summary>
            /// Only FindIcon, the seventh member, is called; the members around it keep its slot
            /// position.
            /// </summary>
            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
            private interface ViewList
            {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ExtractActivator();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DetachIcon();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int TestProcess();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int OrderStore();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DisconnectToolbar();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DeployProject();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int FindIcon(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CleanResource();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int InsertQueue();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int BatchBuildDatabase();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SaveOutline();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SelectEditor();
            }
        }

    }
}
