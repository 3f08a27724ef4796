using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace SyroNor.Utility
{
	/// <summary>
	/// Verifies the strong name signature of the executing assembly.
	/// </summary>
	internal partial class ConditionSet
	{
		/// <summary>
		/// Declares the mscoree StrongNameSignatureVerificationEx export. The arguments are the
		/// file path, the force-verification flag and an out flag for whether verification was
		/// done.
		/// </summary>
		[DllImport("mscoree.dll", EntryPoint = "StrongNameSignatureVerificationEx", CharSet = CharSet.Unicode)]
		internal static extern bool GenerateCondition(string p0, [MarshalAs(UnmanagedType.U1)] bool p1, [MarshalAs(UnmanagedType.U1)] ref bool p2);

        public ConditionSet()
        {
        }

        /// <summary>
        /// True when the Mono.Runtime lookup result, compared with Symbol.timerInitialized, matches
        /// the flag stored at settings offset 14032.
        /// </summary>
        private static bool IsRuntimeMatch()
        {
            return (BitmapStack.GenerateCondition("Mono.Runtime") == Symbol.timerInitialized ? 1 : 0) == WindowSettings.GenerateCondition(14032);
        }
        /// <summary>
        /// Chooses between checking through the CLR hosting interfaces and calling mscoree
        /// directly. Both paths receive the same key token.
        /// </summary>
        internal static void QuoteRegistry()
        {
            string publicKeyToken = "aWlImAWx5vA=";
            // The hosting-API path is used only when the QueueInfo value meets the threshold at
            // settings offset 14036 and the runtime check fails. Otherwise the flat export is
            // called.
            if(ActivatorDictionary.GenerateCondition(QueueInfo.GenerateCondition())>=WindowSettings.GenerateCondition(14036)){
                if(!IsRuntimeMatch()){
                    NetworkHelper.GenerateCondition(publicKeyToken);
                    return;
                }
            }
            GenerateCondition(publicKeyToken);
        }
        /// <summary>
        /// Verifies the strong name through the CLR hosting COM interfaces: the meta host, then
        /// runtime info, then the strong-name interface.
        /// </summary>
        private class NetworkHelper{
            private static Guid initialized;
            private static Guid optionsSet;
            private static Guid cancelPosition;
            private static Guid parentLog;
            private static Guid childManager;
            [DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
            static extern int GenerateCondition(ref Guid p0, ref Guid p1, ref IntPtr p2);
            public NetworkHelper(){
            }
            /// <summary>
            /// The interface and class GUIDs are read from the settings blob. Each GUID takes
            /// eleven consecutive 4-byte fields (uint, two ushorts, eight bytes), so each set
            /// starts 44 bytes after the one before: 14152, 14196, 14240 and so on.
            /// </summary>
            static NetworkHelper(){
                initialized = new Guid((uint)WindowSettings.GenerateCondition(14152), (ushort)WindowSettings.GenerateCondition(14156), (ushort)WindowSettings.GenerateCondition(14160), (byte)WindowSettings.GenerateCondition(14164), (byte)WindowSettings.GenerateCondition(14168), (byte)WindowSettings.GenerateCondition(14172), (byte)WindowSettings.GenerateCondition(14176), (byte)WindowSettings.GenerateCondition(14180), (byte)WindowSettings.GenerateCondition(14184), (byte)WindowSettings.GenerateCondition(14188), (byte)WindowSettings.GenerateCondition(14192));
                optionsSet = new Guid((uint)WindowSettings.GenerateCondition(14196), (ushort)WindowSettings.GenerateCondition(14200), (ushort)WindowSettings.GenerateCondition(14204), (byte)WindowSettings.GenerateCondition(14208), (byte)WindowSettings.GenerateCondition(14212), (byte)WindowSettings.GenerateCondition(14216), (byte)WindowSettings.GenerateCondition(14220), (byte)WindowSettings.GenerateCondition(14224), (byte)WindowSettings.GenerateCondition(14228), (byte)WindowSettings.GenerateCondition(14232), (byte)WindowSettings.GenerateCondition(14236));
                cancelPosition = new Guid((uint)WindowSettings.GenerateCondition(14240), (ushort)WindowSettings.GenerateCondition(14244), (ushort)WindowSettings.GenerateCondition(14248), (byte)WindowSettings.GenerateCondition(14252), (byte)WindowSettings.GenerateCondition(14256), (byte)WindowSettings.GenerateCondition(14260), (byte)WindowSettings.GenerateCondition(14264), (byte)WindowSettings.GenerateCondition(14268), (byte)WindowSettings.GenerateCondition(14272), (byte)WindowSettings.GenerateCondition(14276), (byte)WindowSettings.GenerateCondition(14280));
                parentLog = new Guid((uint)WindowSettings.GenerateCondition(14284), (ushort)WindowSettings.GenerateCondition(14288), (ushort)WindowSettings.GenerateCondition(14292), (byte)WindowSettings.GenerateCondition(14296), (byte)WindowSettings.GenerateCondition(14300), (byte)WindowSettings.GenerateCondition(14304), (byte)WindowSettings.GenerateCondition(14308), (byte)WindowSettings.GenerateCondition(14312), (byte)WindowSettings.GenerateCondition(14316), (byte)WindowSettings.GenerateCondition(14320), (byte)WindowSettings.GenerateCondition(14324));
                childManager = new Guid((uint)WindowSettings.GenerateCondition(14328), (ushort)WindowSettings.GenerateCondition(14332), (ushort)WindowSettings.GenerateCondition(14336), (byte)WindowSettings.GenerateCondition(14340), (byte)WindowSettings.GenerateCondition(14344), (byte)WindowSettings.GenerateCondition(14348), (byte)WindowSettings.GenerateCondition(14352), (byte)WindowSettings.GenerateCondition(14356), (byte)WindowSettings.GenerateCondition(14360), (byte)WindowSettings.GenerateCondition(14364), (byte)WindowSettings.GenerateCondition(14368));
            }
			internal static void GenerateCondition(string publicKeyToken)
			{
				// Starts from the default flag at offset 14100. A later branch overwrites it,
				// unless an exception happens first.
				bool isValid = (byte)WindowSettings.GenerateCondition(14100) != 0;
				Exception lastError = ProjectFactory.timerInitialized;
				try
				{
					if (publicKeyToken != null)
					{
						// The token is compared only when it is longer than the threshold at
						// offset 14104. A shorter or null token skips straight to the file check.
						if (BitmapDesigner.GenerateCondition(publicKeyToken) > WindowSettings.GenerateCondition(14104))
						{
							byte[] expectedKey = EditorSite.GenerateCondition(publicKeyToken);

							if (expectedKey != null)
							{
								byte[] actualKey = ConnectionInvoker.GenerateCondition(OutlineEditor.GenerateCondition(FileEditor.GenerateCondition()));

								// Loops over the length of expectedKey. If actualKey is shorter
								// than expectedKey, this indexing throws, the catch records the
								// exception, and isValid keeps its default.
								for (int index = WindowSettings.GenerateCondition(14108); index < BuilderSerializer.GenerateCondition(expectedKey); index += WindowSettings.GenerateCondition(14112))
								{
									if (expectedKey[index] != actualKey[index])
									{
										// Thrown inside the try, so it is caught below, and the
										// failure message includes this text.
										throw ReferenceToken.GenerateCondition("Public Key mistmatch");
									}
								}
							}
						}
					}

					string location = MenuItemDictionary.GenerateCondition(FileEditor.GenerateCondition());
					// An assembly loaded from bytes has an empty location. In that case the file
					// cannot be checked, and the flag at offset 14116 decides the result.
					if (location == null || BitmapDesigner.GenerateCondition(location) == 0)
					{
						isValid = (byte)WindowSettings.GenerateCondition(14116) != 0;
					}
					else
					{
						isValid = VerifyWithApi(location);
						if (!isValid)
						{
							throw ReferenceToken.GenerateCondition("Verification via API failed.");
						}
					}
				}
				catch (Exception exception)
				{
                    // Every failure is collected here and reported once through the single throw
                    // below.
                    lastError = exception;
				}

                // Callers see any failure only as this one exception, with the earlier error's
                // text appended.
                if (!isValid)
				{
					string message = TextFileSite.GenerateCondition("Strong name validation for the assembly '", GroupSite.GenerateCondition(OutlineEditor.GenerateCondition(FileEditor.GenerateCondition())), "'  failed. Assembly not strong-named or is tampered. ");

					if (lastError != null)
					{
						message = FileService.GenerateCondition(message, WindowLayout.GenerateCondition(lastError));
					}

                    throw ReferenceToken.GenerateCondition(message);
				}
			}

            /// <summary>
            /// Walks CLRCreateInstance, then GetRuntime, then GetInterface. Each returned pointer
            /// is wrapped as a COM object and its raw reference is released right away, so only the
            /// wrapper keeps the object alive.
            /// </summary>
            private  static bool VerifyWithApi(string assemblyPath)
            {
				ConfigInfo metaHost = null;
				Store runtimeInfo = null;
				Partition strongName = null;
                try
                {
                    IntPtr pointer = IntPtr.Zero;
                    // A nonzero HRESULT at any step falls through to the default result at offset
                    // 14148.
                    int result = GenerateCondition(ref cancelPosition, ref parentLog, ref pointer);
                    if (result == 0)
                    {
                        if (SolutionConverter.GenerateCondition(pointer, IntPtr.Zero))
                        {
                            metaHost = CommandDictionary.GenerateCondition(pointer) as ConfigInfo;
                            PaneOptions.GenerateCondition(pointer);

                            string runtimeVersion = ProcessTable.GenerateCondition(QueueInfo.GenerateCondition());
                            // Builds the runtime name as "v" plus a cut of the version string,
                            // ending at the position LineDesigner finds for the character stored
                            // at offset 14124.
                            runtimeVersion = FileService.GenerateCondition("v", GroupResolver.GenerateCondition(runtimeVersion, WindowSettings.GenerateCondition(14120), LineDesigner.GenerateCondition(runtimeVersion, (char)WindowSettings.GenerateCondition(14124))));

                            // The pointer is reset before every out call, so a stale value cannot
                            // pass the non-zero check.
                            pointer = IntPtr.Zero;
                            result = metaHost.GenerateCondition(runtimeVersion, ref childManager, out pointer);
                            if (result == 0)
                            {
                                if (SolutionConverter.GenerateCondition(pointer, IntPtr.Zero))
                                {
                                    runtimeInfo = CommandDictionary.GenerateCondition(pointer) as Store;
                                    PaneOptions.GenerateCondition(pointer);
                                    pointer = IntPtr.Zero;

                                    result = runtimeInfo.ReplacePlugin(ref initialized, ref optionsSet, ref pointer);
                                    if (result == 0)
                                    {
                                        if (SolutionConverter.GenerateCondition(pointer, IntPtr.Zero))
                                        {
                                            strongName = CommandDictionary.GenerateCondition(pointer) as Partition;
                                            PaneOptions.GenerateCondition(pointer);
                                            byte verified = (byte)WindowSettings.GenerateCondition(14128);
                                            result = strongName.JoinPackage(assemblyPath, (byte)WindowSettings.GenerateCondition(14132), ref verified);
                                            if (result != 0)
                                            {
                                                // A failing HRESULT from the verify call gives the
                                                // fixed result at offset 14144, not the verified
                                                // flag.
                                                return WindowSettings.GenerateCondition(14144) != 0;
                                            }

                                            return (verified == WindowSettings.GenerateCondition(14136) ? 1 : 0) == WindowSettings.GenerateCondition(14140);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {

                    // Released in reverse order of acquisition. This runs on every exit, including
                    // the early returns above.
                    if (strongName != null)
                    {
                        EmulatorInfo.GenerateCondition(strongName);
                        strongName = null;
                    }

                    if (runtimeInfo != null)
                    {
                        EmulatorInfo.GenerateCondition(runtimeInfo);
                        runtimeInfo = null;
                    }

                    if (metaHost != null)
                    {
                        EmulatorInfo.GenerateCondition(metaHost);
                        metaHost = null;
                    }
                }

                return WindowSettings.GenerateCondition(14148) != 0;
            }
            /// <summary>
            /// The COM interfaces below are declared with PreserveSig and IUnknown layout. Each
            /// slot must stay in vtable order; unused methods are kept only to hold their position,
            /// so no entry may be removed or reordered.
            /// </summary>
            [ComImport,
            Guid("D332DB9E-B9B3-4125-8207-A14884F53216"),
            InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface ConfigInfo
            {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GenerateCondition(string p0, ref Guid p1, out IntPtr p2);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DetachAddin(string p0, StringBuilder p1, ref uint p2);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int EnableStream();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CleanView();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int IncreaseToolbar();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int FreeCondition();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ReplacePlugin();
            }
            [ComImport,
            Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D"),
            InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface Partition
            {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GenerateCondition();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DetachAddin();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int EnableStream();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CleanView();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int IncreaseToolbar();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int FreeCondition();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ReplacePlugin();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CopyBookmark();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int RemoveMemory();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CheckPartition();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SelectWindow();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ToggleReference();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ReduceDomain();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int InsertTemplate();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CloneImage();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int QuoteProject();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProcessMemory();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int AttachBitmap();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int UnregisterCommand();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int HideConfig();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int JoinPackage(string p0, byte p1, ref byte p2);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ProcessActivity();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ConnectGroup();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DisconnectPage();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int QuoteRegistry();
            }
            [ComImport,
            Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891"),
            InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface Store
            {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int GenerateCondition();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int DetachAddin();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int EnableStream();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CleanView();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int IncreaseToolbar();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int FreeCondition();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ReplacePlugin(ref Guid p0, ref Guid p1, ref IntPtr p2);
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CopyBookmark();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int RemoveMemory();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CheckPartition();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int SelectWindow();
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int ToggleReference();
            }
        }
	}
}
