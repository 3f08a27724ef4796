/*
 * Checks the running assembly's strong-name signature and throws when the check fails.
 * SaveTextFile is the entry point: when a version test passes and IsMonoRuntime reports false,
 * FileType does the work; otherwise the class's one-argument FindConfig overload does. FileType
 * compares an expected key token with bytes read for the assembly, then reaches a
 * signature-verification method by chaining CLRCreateInstance through three COM interfaces,
 * releasing each in a finally block. FunctionStack maps a project path to a derived path, using a
 * management query with logged fallbacks. DriveEditor supplies the numeric constants used
 * throughout, read by offset from a decoded embedded resource.
 */
using System;
using System.Collections;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using IO = System.IO;

namespace SyroNor.Core.Monitoring
{
    internal sealed partial class MenuItemAttribute
    {
        #region Interop

        /// <summary>
        /// Binds the mscoree export StrongNameSignatureVerificationEx. It returns whether the
        /// file's signature is valid, and wasVerified reports whether verification actually ran; U1
        /// marshals each bool as a single byte.
        /// </summary>
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode, EntryPoint = "StrongNameSignatureVerificationEx")]
        internal static extern bool FindConfig(string filePath, [MarshalAs(UnmanagedType.U1)]bool forceVerification, [MarshalAs(UnmanagedType.U1)]ref bool wasVerified);
        #endregion

        /// <summary>
        /// Looks up the type "Mono.Runtime" and compares it by reference with QueueSet.names. The
        /// resulting 1 or 0 is matched against a table constant, so that constant decides which
        /// outcome the returned bool stands for.
        /// </summary>
        private static bool IsMonoRuntime()
        {
            var monoRuntimeType = SolutionStack.FindConfig("Mono.Runtime");
            return ((object)monoRuntimeType == (object)QueueSet.names ? 1 : 0) == DriveEditor.FindConfig(3148);
        }

        internal static void SaveTextFile()
        {
            String expectedKeyToken = "aWlImAWx5vA=";
            // Both conditions must hold for the runtime-API path. MenuItemManager's result for
            // FormContext must be at least the table constant, and IsMonoRuntime must be false.
            if (MenuItemManager.FindConfig(FormContext.FindConfig()) >= DriveEditor.FindConfig(3152) && !IsMonoRuntime())
            {
                FileType.FindConfig(expectedKeyToken);
                return;
            }
            // Called with only the token, this resolves to the one-argument FindConfig of this
            // partial class, not FileType's.
            FindConfig(expectedKeyToken);
        }

        private sealed class FileType
        {
            /// <summary>
            /// The five GUIDs are filled once by the static constructor and passed by ref to the
            /// COM calls. They are not readonly because those calls take them by ref.
            /// </summary>
            private static Guid strongNameClassId;
            private static Guid strongNameInterfaceId;
            private static Guid metaHostClassId;
            private static Guid metaHostInterfaceId;
            private static Guid runtimeInfoInterfaceId;

            /// <summary>
            /// CLRCreateInstance writes a COM pointer into instance and returns an HRESULT, where
            /// zero means success.
            /// </summary>
            [DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
            private static extern int FindConfig(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);

            /// <summary>
            /// Builds each GUID from table constants in the standard constructor layout: one 32-bit
            /// part, two 16-bit parts, then eight bytes. This runs once before FileType is first
            /// used, so every GUID is ready before VerifyWithRuntimeApi runs.
            /// </summary>
            static FileType()
            {
                strongNameClassId = new Guid((uint)DriveEditor.FindConfig(3268), (ushort)DriveEditor.FindConfig(3272), (ushort)DriveEditor.FindConfig(3276), (byte)DriveEditor.FindConfig(3280), (byte)DriveEditor.FindConfig(3284), (byte)DriveEditor.FindConfig(3288), (byte)DriveEditor.FindConfig(3292), (byte)DriveEditor.FindConfig(3296), (byte)DriveEditor.FindConfig(3300), (byte)DriveEditor.FindConfig(3304), (byte)DriveEditor.FindConfig(3308));
                strongNameInterfaceId = new Guid((uint)DriveEditor.FindConfig(3312), (ushort)DriveEditor.FindConfig(3316), (ushort)DriveEditor.FindConfig(3320), (byte)DriveEditor.FindConfig(3324), (byte)DriveEditor.FindConfig(3328), (byte)DriveEditor.FindConfig(3332), (byte)DriveEditor.FindConfig(3336), (byte)DriveEditor.FindConfig(3340), (byte)DriveEditor.FindConfig(3344), (byte)DriveEditor.FindConfig(3348), (byte)DriveEditor.FindConfig(3352));
                metaHostClassId = new Guid((uint)DriveEditor.FindConfig(3356), (ushort)DriveEditor.FindConfig(3360), (ushort)DriveEditor.FindConfig(3364), (byte)DriveEditor.FindConfig(3368), (byte)DriveEditor.FindConfig(3372), (byte)DriveEditor.FindConfig(3376), (byte)DriveEditor.FindConfig(3380), (byte)DriveEditor.FindConfig(3384), (byte)DriveEditor.FindConfig(3388), (byte)DriveEditor.FindConfig(3392), (byte)DriveEditor.FindConfig(3396));
                metaHostInterfaceId = new Guid((uint)DriveEditor.FindConfig(3400), (ushort)DriveEditor.FindConfig(3404), (ushort)DriveEditor.FindConfig(3408), (byte)DriveEditor.FindConfig(3412), (byte)DriveEditor.FindConfig(3416), (byte)DriveEditor.FindConfig(3420), (byte)DriveEditor.FindConfig(3424), (byte)DriveEditor.FindConfig(3428), (byte)DriveEditor.FindConfig(3432), (byte)DriveEditor.FindConfig(3436), (byte)DriveEditor.FindConfig(3440));
                runtimeInfoInterfaceId = new Guid((uint)DriveEditor.FindConfig(3444), (ushort)DriveEditor.FindConfig(3448), (ushort)DriveEditor.FindConfig(3452), (byte)DriveEditor.FindConfig(3456), (byte)DriveEditor.FindConfig(3460), (byte)DriveEditor.FindConfig(3464), (byte)DriveEditor.FindConfig(3468), (byte)DriveEditor.FindConfig(3472), (byte)DriveEditor.FindConfig(3476), (byte)DriveEditor.FindConfig(3480), (byte)DriveEditor.FindConfig(3484));
            }

            /// <summary>
            /// Any exception raised inside the try, including the two thrown here, is caught and
            /// kept in failure rather than propagating. Only the later check of verified decides
            /// whether to throw, and that single throw carries the assembly text plus the kept
            /// exception's text.
            /// </summary>
            internal static void FindConfig(String expectedKeyToken)
            {
                // verified and failure start from table and field values. If the try block throws
                // before assigning verified, this initial value decides the outcome.
                var verified = (byte)DriveEditor.FindConfig(3216) != 0;
                Exception failure = DialogOptions.names;
                try
                {
                    // The key comparison runs only for a non-null token whose length exceeds a
                    // table constant. Otherwise the code goes straight to the location check.
                    if (expectedKeyToken != null && XmlFileCollection.FindConfig(expectedKeyToken) > DriveEditor.FindConfig(3220))
                    {
                        byte[] expectedBytes = DeploymentSite.FindConfig(expectedKeyToken);
                        if (expectedBytes != null)
                        {
                            byte[] actualBytes = ActivatorToken.FindConfig(AssistantEventArgs.FindConfig(GroupScope.FindConfig()));
                            // The loop walks the expected bytes and compares each with the byte at
                            // the same index in actualBytes. The first difference throws, and that
                            // exception is caught below and stored in failure.
                            for (var index = DriveEditor.FindConfig(3224); index < (int)GroupAttribute.FindConfig(expectedBytes); index += DriveEditor.FindConfig(3228))
                            {
                                if (expectedBytes[index] != actualBytes[index])
                                    throw DockingPaneInfo.FindConfig("Public Key mistmatch");
                            }
                        }
                    }

                    // The signature API needs a file path, so the assembly's location is obtained
                    // first.
                    String assemblyLocation = DiskType.FindConfig(GroupScope.FindConfig());
                    // With a null or empty location there is no file to verify, so verified is
                    // taken from a table constant instead of calling the API.
                    if (assemblyLocation == null || XmlFileCollection.FindConfig(assemblyLocation) == 0)
                    {
                        verified = (byte)DriveEditor.FindConfig(3232) != 0;
                    }
                    else
                    {
                        verified = VerifyWithRuntimeApi(assemblyLocation);
                        // Throwing here rather than just returning leaves a reason in failure,
                        // which then appears in the final message.
                        if (!verified)
                            throw DockingPaneInfo.FindConfig("Verification via API failed.");
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                }

                if (!verified)
                {
                    String message = File.FindConfig("Strong name validation for the assembly '", PageScope.FindConfig(AssistantEventArgs.FindConfig(GroupScope.FindConfig())), "'  failed. Assembly not strong-named or is tampered. ");
                    // When an exception was kept, its text from Emulator.FindConfig is appended to
                    // the base message.
                    if (failure != null)
                        message = ProcessAttribute.FindConfig(message, Emulator.FindConfig(failure));
                    throw DockingPaneInfo.FindConfig(message);
                }
            }

            /// <summary>
            /// Walks three COM objects in order, each obtained from the one before: the object from
            /// CLRCreateInstance, then a runtime object for a version string, then the verification
            /// object. Each step proceeds only on a zero HRESULT and a non-null pointer. Any failed
            /// step falls through to the table-derived default at the end.
            /// </summary>
            private static bool VerifyWithRuntimeApi(String assemblyPath)
            {
                StubFactory metaHost = null;
                ResourceLayout runtimeInfo = null;
                DatabaseInvoker strongName = null;
                try
                {
                    var pointer = IntPtr.Zero;
                    var result = FindConfig(ref metaHostClassId, ref metaHostInterfaceId, ref pointer);
                    if (result == 0 && MenuInfo.FindConfig(pointer, IntPtr.Zero))
                    {
                        // The raw pointer is wrapped as an interface and then passed to
                        // OptionsSite.FindConfig. The wrapper is what stays in use and is released
                        // in finally.
                        metaHost = ControlManager.FindConfig(pointer) as StubFactory;
                        OptionsSite.FindConfig(pointer);

                        String runtimeVersion = EmulatorEditor.FindConfig(FormContext.FindConfig());
                        // The version text is "v" prefixed to a substring of EmulatorEditor's
                        // result. The substring runs from a table offset up to the position
                        // DeploymentManager finds for a table character.
                        runtimeVersion = ProcessAttribute.FindConfig("v", IconOptions.FindConfig(runtimeVersion, DriveEditor.FindConfig(3236), DeploymentManager.FindConfig(runtimeVersion, (char)DriveEditor.FindConfig(3240))));

                        pointer = IntPtr.Zero;
                        // runtimeInfoInterfaceId selects the interface requested for the runtime
                        // object.
                        result = metaHost.FindConfig(runtimeVersion, ref runtimeInfoInterfaceId, out pointer);
                        if (result == 0 && MenuInfo.FindConfig(pointer, IntPtr.Zero))
                        {
                            runtimeInfo = ControlManager.FindConfig(pointer) as ResourceLayout;
                            OptionsSite.FindConfig(pointer);

                            pointer = IntPtr.Zero;
                            // OpenDockingPane sits at the position this interface's vtable expects
                            // for creating an interface. It is asked for the verification object
                            // using strongNameClassId and strongNameInterfaceId.
                            result = runtimeInfo.OpenDockingPane(ref strongNameClassId, ref strongNameInterfaceId, ref pointer);
                            if (result == 0 && MenuInfo.FindConfig(pointer, IntPtr.Zero))
                            {
                                strongName = ControlManager.FindConfig(pointer) as DatabaseInvoker;
                                OptionsSite.FindConfig(pointer);

                                var wasVerified = (byte)DriveEditor.FindConfig(3244);
                                // IncreaseForm receives the assembly path and a table byte for
                                // forceVerification. wasVerified, starting from a table byte, is
                                // updated by reference.
                                result = strongName.IncreaseForm(assemblyPath, (byte)DriveEditor.FindConfig(3248), ref wasVerified);
                                // A nonzero HRESULT means the call itself failed, so a
                                // table-derived bool is returned without looking at wasVerified.
                                if (result != 0)
                                    return DriveEditor.FindConfig(3260) != 0;
                                // The boolean comes from comparing wasVerified with one table
                                // constant, then matching the 1 or 0 result against another.
                                return (wasVerified == DriveEditor.FindConfig(3252) ? 1 : 0) == DriveEditor.FindConfig(3256);
                            }
                        }
                    }
                }
                finally
                {
                    // Wrappers are released in the reverse order of acquisition. Each is released
                    // only if it was obtained, so an early failure leaves later ones null and
                    // skips them.
                    if (strongName != null)
                        SolutionEventArgs.FindConfig(strongName);
                    if (runtimeInfo != null)
                        SolutionEventArgs.FindConfig(runtimeInfo);
                    if (metaHost != null)
                        SolutionEventArgs.FindConfig(metaHost);
                }
                return DriveEditor.FindConfig(3264) != 0;
            }

            /// <summary>
            /// COM calls these methods by vtable position, not by name. The parameterless entries
            /// hold the slots before and after IncreaseForm, so removing or reordering any of them
            /// would send IncreaseForm to a different native method.
            /// </summary>
            [ComImport]
            [Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface DatabaseInvoker
            {
                [PreserveSig]
                int FindConfig();
                [PreserveSig]
                int LoadPlugin();
                [PreserveSig]
                int CopySolution();
                [PreserveSig]
                int SplitProject();
                [PreserveSig]
                int ReplaceSymbol();
                [PreserveSig]
                int DeleteActivator();
                [PreserveSig]
                int OpenDockingPane();
                [PreserveSig]
                int BuildSolution();
                [PreserveSig]
                int ListFile();
                [PreserveSig]
                int ToggleCondition();
                [PreserveSig]
                int DisableSolution();
                [PreserveSig]
                int AttachPage();
                [PreserveSig]
                int DeleteProcess();
                [PreserveSig]
                int ConnectSolution();
                [PreserveSig]
                int EnableAddin();
                [PreserveSig]
                int GenerateOptions();
                [PreserveSig]
                int ReplaceAddin();
                [PreserveSig]
                int ExtractAction();
                [PreserveSig]
                int EditIcon();
                [PreserveSig]
                int SortBuilder();
                /// <summary>
                /// This is the one slot used here. Its byte parameters match the single-byte
                /// booleans of the native verification call.
                /// </summary>
                [PreserveSig]
                int IncreaseForm(string filePath, byte forceVerification, ref byte wasVerified);
                [PreserveSig]
                int RemoveStore();
                [PreserveSig]
                int ListCommand();
                [PreserveSig]
                int FreeWindow();
                [PreserveSig]
                int SaveTextFile();
            }

            /// <summary>
            /// Only OpenDockingPane is called. The entries before it keep it at the right vtable
            /// slot and must stay in order.
            /// </summary>
            [ComImport]
            [Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            private interface ResourceLayout
            {
                [PreserveSig]
                int FindConfig();
                [PreserveSig]
                int LoadPlugin();
                [PreserveSig]
                int CopySolution();
                [PreserveSig]
                int SplitProject();
                [PreserveSig]
                int ReplaceSymbol();
                [PreserveSig]
                int DeleteActivator();
                [PreserveSig]
                int OpenDockingPane(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);
                [PreserveSig]
                int BuildSolution();
                [PreserveSig]
                int ListFile();
                [PreserveSig]
                int ToggleCondition();
                [PreserveSig]
                int DisableSolution();
                [PreserveSig]
                int AttachPage();
            }

            /// <summary>
            /// FindConfig and LoadPlugin are the first two slots; only FindConfig is called, to get
            /// the runtime object for a version string.
            /// </summary>
            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("D332DB9E-B9B3-4125-8207-A14884F53216")]
            private interface StubFactory
            {
                [PreserveSig]
                int FindConfig(string version, ref Guid interfaceId, out IntPtr runtime);
                [PreserveSig]
                int LoadPlugin(string filePath, StringBuilder version, ref uint bufferLength);
                [PreserveSig]
                int CopySolution();
                [PreserveSig]
                int SplitProject();
                [PreserveSig]
                int ReplaceSymbol();
                [PreserveSig]
                int DeleteActivator();
                [PreserveSig]
                int OpenDockingPane();
            }
        }
    }

    #region Class -------> FunctionStack
    /// <summary>
    /// Turns an input path into a derived form; each stage can return the input unchanged.
    /// </summary>
    internal static class FunctionStack
    {
            #region Methods


            /// <summary>
            /// Returns the input as is in three cases: it matches the string made of two directory
            /// separators, or the BookmarkList and AssistantOptions tests pass, or it already
            /// matches the derived value from LoadPlugin. Otherwise the input, its CopySolution
            /// form and the derived value are combined by Project.FindConfig.
            /// </summary>
            public static String FindConfig(String @as)
            {
                var separator = IO.Path.DirectorySeparatorChar;
                var secondSeparator = IO.Path.DirectorySeparatorChar;
                // The two-separator string is built from two copies of the platform separator and
                // compared with a table-chosen StringComparison.
                if (DirectoryInvoker.FindConfig(@as, ProcessAttribute.FindConfig(DirectoryService.FindConfig(ref separator), DirectoryService.FindConfig(ref secondSeparator)), (StringComparison)DriveEditor.FindConfig(2152)))
                    return @as;

                if (!BookmarkList.FindConfig(@as) && AssistantOptions.FindConfig(@as, SymbolType.FindConfig()) >= DriveEditor.FindConfig(2156))
                    return @as;

                var factFrameworkVersion = LoadPlugin(@as);
                if (DirectoryInvoker.FindConfig(@as, factFrameworkVersion, (StringComparison)DriveEditor.FindConfig(2160)))
                    return @as;

                return Project.FindConfig(@as, CopySolution(@as), factFrameworkVersion);
            }

            /// <summary>
            /// Computes a fallback path first, which is the CopySolution result joined with a
            /// separator. It then runs a management query for an object whose property matches that
            /// result. Any of the five caught exceptions is logged with the input and leaves the
            /// fallback in place.
            /// </summary>
            private static String LoadPlugin(String @as)
            {
                var separator = IO.Path.DirectorySeparatorChar;
                var secondSeparator = IO.Path.DirectorySeparatorChar;
                // Inputs matching the two-separator string skip the query and return PaneHelper's
                // result directly.
                if (DirectoryInvoker.FindConfig(@as, ProcessAttribute.FindConfig(DirectoryService.FindConfig(ref separator), DirectoryService.FindConfig(ref secondSeparator)), (StringComparison)DriveEditor.FindConfig(2164)))
                    return PaneHelper.FindConfig(@as);

                var processedProjectPath = CopySolution(@as);
                String derivedFactFrameworkPath = BuilderResolver.FindConfig(processedProjectPath, (object)IO.Path.DirectorySeparatorChar);

                try
                {
                    var registrySearcher = PluginTree.FindConfig(ServerSet.FindConfig(11196), ServerSet.FindConfig(11217));
                    try
                    {
                        // The query result is enumerated once into a list, so it can be searched
                        // and then have each object passed to ControlResolver.
                        var projSysKeys = ((IEnumerable)SolutionFactory.FindConfig(registrySearcher)).Cast<ManagementObject>().ToList();

                        // Picks the first object whose property, passed through LineStack with
                        // PathOptions, matches processedProjectPath under a table-chosen
                        // comparison. When none match, dotNetPath is null and the fallback stays.
                        var dotNetPath = projSysKeys.FirstOrDefault(delegate(ManagementObject dotNetVersion) { return
                            FunctionToken.FindConfig(processedProjectPath, LineStack.FindConfig(TextFileTree.FindConfig(dotNetVersion, ServerSet.FindConfig(16081)), PathOptions.FindConfig()), (StringComparison)DriveEditor.FindConfig(2984));
                        });
                        if (dotNetPath != null)
                        {
                            // The derived path is replaced only when a second property, passed
                            // through PathQueue, equals a table constant.
                            if (PathQueue.FindConfig(TextFileTree.FindConfig(dotNetPath, ServerSet.FindConfig(11344)), PathOptions.FindConfig()) == DriveEditor.FindConfig(2168))
                            {
                                derivedFactFrameworkPath = LineStack.FindConfig(TextFileTree.FindConfig(dotNetPath, ServerSet.FindConfig(11363)), PathOptions.FindConfig());
                            }
                        }
                        // Every queried object, matched or not, is passed to ControlResolver
                        // before the searcher is handled in finally.
                        PageOptions.FindConfig(projSysKeys, delegate(ManagementObject registryEntry) {
                            ControlResolver.FindConfig(registryEntry);
                        });
                    }
                    finally
                    {
                        if (registrySearcher != null)
                            ResourceContext.FindConfig(registrySearcher);
                    }
                }
                catch (ManagementException mex)
                {
                    var message = ServerSet.FindConfig(11388);
                    // Each handler builds an argument array whose size is a table constant, puts
                    // the input at a table index and logs through ViewStream. The handlers differ
                    // only in their exception type and constants.
                    var args = QueueManager.FindConfig(DriveEditor.FindConfig(2172));
                    args[DriveEditor.FindConfig(2176)] = @as;
                    ViewStream.FindConfig(mex, message, args);
                }
                catch (COMException coex)
                {
                    var message = ServerSet.FindConfig(11388);
                    var args = QueueManager.FindConfig(DriveEditor.FindConfig(2180));
                    args[DriveEditor.FindConfig(2184)] = @as;
                    ViewStream.FindConfig(coex, message, args);
                }
                catch (IO.FileNotFoundException fnfex)
                {
                    var message = ServerSet.FindConfig(11388);
                    var args = QueueManager.FindConfig(DriveEditor.FindConfig(2188));
                    args[DriveEditor.FindConfig(2192)] = @as;
                    ViewStream.FindConfig(fnfex, message, args);
                }
                catch (UnauthorizedAccessException uaex)
                {
                    var message = ServerSet.FindConfig(11388);
                    var args = QueueManager.FindConfig(DriveEditor.FindConfig(2196));
                    args[DriveEditor.FindConfig(2200)] = @as;
                    ViewStream.FindConfig(uaex, message, args);
                }
                catch (OutOfMemoryException oomex)
                {
                    var message = ServerSet.FindConfig(11388);
                    var args = QueueManager.FindConfig(DriveEditor.FindConfig(2204));
                    args[DriveEditor.FindConfig(2208)] = @as;
                    ViewStream.FindConfig(oomex, message, args);
                }
                return derivedFactFrameworkPath;
            }

            /// <summary>
            /// Throws for input matching the two-separator string. Otherwise it returns
            /// Project.FindConfig applied to PaneHelper's result with a separator and an empty
            /// string.
            /// </summary>
            private static String CopySolution(String @as)
            {
                var separator = IO.Path.DirectorySeparatorChar;
                var secondSeparator = IO.Path.DirectorySeparatorChar;
                if (DirectoryInvoker.FindConfig(@as, ProcessAttribute.FindConfig(DirectoryService.FindConfig(ref separator), DirectoryService.FindConfig(ref secondSeparator)), (StringComparison)DriveEditor.FindConfig(2212)))
                    throw NetworkInvoker.FindConfig(ServerSet.FindConfig(11578));

                String sbFilePath;
                try
                {
                    String directoryPath = PaneHelper.FindConfig(@as);
                    var trailingSeparator = IO.Path.DirectorySeparatorChar;
                    // The separator character is turned into a string by
                    // DirectoryService.FindConfig before being passed along with String.Empty.
                    sbFilePath = Project.FindConfig(directoryPath, DirectoryService.FindConfig(ref trailingSeparator), String.Empty);
                }
                catch (ArgumentException aex)
                {
                    var message = ServerSet.FindConfig(11657);
                    var args = QueueManager.FindConfig(DriveEditor.FindConfig(2216));
                    args[DriveEditor.FindConfig(2220)] = @as;
                    ViewStream.FindConfig(aex, message, args);
                    return @as;
                }
                catch (IO.PathTooLongException plex)
                {
                    var message = ServerSet.FindConfig(11657);
                    var args = QueueManager.FindConfig(DriveEditor.FindConfig(2224));
                    args[DriveEditor.FindConfig(2228)] = @as;
                    // This handler logs through ClientSet rather than ViewStream.
                    ClientSet.FindConfig(plex, message, args);
                    return @as;
                }
                return sbFilePath;
            }

            #endregion

        }
    #endregion

    /// <summary>
    /// Holds the byte table behind all the table constants and reads typed values from it by byte
    /// offset.
    /// </summary>
    internal sealed class DriveEditor
    {
        /// <summary>
        /// Assigned only in the static constructor, so the table is loaded once per AppDomain
        /// before any read.
        /// </summary>
        internal static readonly byte[] names;
        internal readonly int bj;

        static DriveEditor()
        {
            if (names == null)
            {
                // The manifest resource name is stored as base64 UTF-8 text and decoded before
                // lookup.
                var resourceName = "RGV2RW50ZXJwcmlzZS5Db3JlLk1vbml0b3Jpbmcl";
                var resourceNameBytes = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(resourceNameBytes, 0, resourceNameBytes.Length);
                var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                // The resource stream is passed with 97L to OptionsType.FindConfig, which produces
                // the byte array.
                names = OptionsType.FindConfig(97L, resourceStream);
            }
        }

        /// <summary>
        /// Reads four bytes starting at offset in machine byte order. For example, FindConfig(3268)
        /// uses bytes 3268 to 3271, which is why callers step offsets by 4.
        /// </summary>
        internal static Int32 FindConfig(Int32 offset) {
            return BitConverter.ToInt32(names, offset);
        }

        /// <summary>
        /// These read 8-byte, 4-byte float and 8-byte double values the same way as FindConfig.
        /// </summary>
        internal static Int64 dy(Int32 offset) {
            return BitConverter.ToInt64(names, offset);
        }

        internal static Single dz(Int32 offset) {
            return BitConverter.ToSingle(names, offset);
        }

        internal static Double ea(Int32 offset) {
            return BitConverter.ToDouble(names, offset);
        }

        /// <summary>
        /// Reads a length prefix and copies that many following bytes into destination from index
        /// 0. The destination must hold at least that many bytes.
        /// </summary>
        internal static void FindConfig(Array destination, Int32 offset) {
            var length = 0;
            // With the top bit clear, the first byte is the length. For example, 0x05 gives 5, and
            // data starts at offset+1.
            if ((names[offset] & 128) == 0)
            {
                length = names[offset];
                offset++;
            }
            else if ((names[offset] & 64) == 0)
            {
                // With the top bit set and bit 6 clear, the length spans two bytes without the top
                // bit. For example, 0x81 0x02 gives 1<<8|2 = 258, and data starts at offset+2.
                length = (names[offset] & ~128) << 8;
                length |= names[offset + 1];
                offset += 2;
            }
            else
            {
                // With both top bits set, those two bits are cleared and four bytes form a
                // big-endian length, with data starting at offset+4.
                length = (names[offset] & ~192) << 24;
                length |= names[offset + 1] << 16;
                length |= names[offset + 2] << 8;
                length |= names[offset + 3];
                offset += 4;
            }
            // A zero length leaves destination untouched.
            if (length < 1)
                return;
            Buffer.BlockCopy(names, offset, destination, 0, length);
        }
    }
}
