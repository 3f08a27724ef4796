/*
 * Holds a license code, its verification key and the limits and options it grants, and validates
 * it lazily. Each Max, Has and Option getter calls CheckStatus first; CheckStatus runs TryVerify
 * only while status is still 0 and caches the outcome in status, recording any message or
 * exception in statusDetails. Setting LicenseCode or calling ClearStatus puts status back to an
 * unchecked value, so the next getter validates again, and a failed check makes ResetProperties
 * reload the limit fields. Limits are short fields mirrored by bits in flags, and their setters
 * work only while canSetProperties is true. The Used and Left properties derive consumption from
 * executionCounter, usageTimer and UsageStore.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace SyroNor.Utility
{
    /// <summary>
    /// License holding the license code, its limits and its validation status
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("D5C6A29A-0399-46ad-880C-33F3A8A5B19F")]
    internal partial class ControlService
    {
        #region Private Members

        #region Fields

        private const string PropertySetNotAllowedMessage = "Setting a license property is not allowed.";
        /// <summary>
        /// Internal constant with no reader in this class; it is not part of the verification path
        /// shown here.
        /// </summary>
        internal const int CodeVersion = 31;

        /// <summary>
        /// Static, so one value is shared by all instances; each constructor copies it into mode,
        /// and the IsDefaultMode properties compare it directly.
        /// </summary>
        internal static ConfigInvoker defaultMode;
        internal ConfigInvoker mode;
        internal string licenseCode;
        internal string userData;
        internal byte[] verificationKeyBytes;
        internal byte[] codeBytes;
        /// <summary>
        /// Bit set shared by every limit setter, the Option properties, CustomData and the Has and
        /// Used getters. Setters change bits only with OR or AND masks, so an OR can only add bits
        /// and an AND can only remove them.
        /// </summary>
        internal VectorSet flags;
        internal ProjectStack projectKind;
        internal ViewCollection viewKind;
        /// <summary>
        /// Cached validation result. The value 0 means "not yet checked" and is the only state in
        /// which CheckStatus calls TryVerify.
        /// </summary>
        internal ClientCollection status;
        /// <summary>
        /// Gates every property setter, which throws while it is false, and also makes
        /// ResetProperties return without doing anything while it is true.
        /// </summary>
        internal bool canSetProperties;
        internal short maxDays;
        internal short maxExecutions;
        internal short maxMinutes;
        internal short maxUsages;
        internal short maxCount1;
        internal short maxCount2;
        internal short maxCount3;
        internal short maxCount4;
        internal byte[] customData;
        internal PaneSet paneKind;
        internal DateTime dateFrom;
        internal DateTime dateTo;
        internal TimeSpan duration;
        internal string extraText;
        internal byte[] extraBytes;
        private RegistryList registryList;
        private bool firstOption;
        private bool secondOption;
        private static int instanceCounter;
        private TemplateContext templateContext;
        /// <summary>
        /// Collects details of the last validation keyed by Window values, such as the TryVerify
        /// message or a caught exception. It is handed to ToolbarSerializer.ExtractActivator
        /// whenever the status is reset.
        /// </summary>
        internal Hashtable statusDetails;
        private static byte[] sharedBytes;
        internal static int sharedCounter;
        private EventHandler firstHandler;
        private MemoryStack usageTimer;
        private EventHandler secondHandler;
        private MemoryStack secondTimer;
        /// <summary>
        /// Created on demand inside ExecutionsUsed and released again in the same call's finally
        /// block whenever that call created it.
        /// </summary>
        private VectorToken executionCounter;
        /// <summary>
        /// Checked by Dispose(bool) to decide whether the teardown sequence runs, and by
        /// MinutesUsed to report every minute as used.
        /// </summary>
        internal Window statusFlags;
        private DeploymentSite deploymentSite;
        private ConditionSite conditionSite;
        internal string serialText;
        private bool thirdOption;
        private bool fourthOption;
        private ProcessTree processTree;
        private byte[] hashBytes;
        internal string machineText;
        internal PartitionEditor partitionKind;
        internal AssemblyName assemblyName;
        internal Assembly assembly;
        internal ToolboxSet storageKind;
        internal string firstSetting;
        internal string secondSetting;
        internal string thirdSetting;
        internal string verificationKey;
        internal bool fifthOption;
        internal WindowAttribute windowAttribute;
        internal string statusMessage;
        internal string fourthSetting;
        private NodeSet firstNodeSet;
        private NodeSet secondNodeSet;
        private AssemblyOptions firstAssemblyOptions;
        private AssemblyOptions secondAssemblyOptions;
        internal string activeText;
        internal string options;
        private ActivityResolver activityResolver;
        internal int counterValue;
        private ManualResetEvent firstStopEvent;
        private Thread firstWorker;
        private ReferenceService referenceService;
        private DateTime nextCheckTime;
        private bool sixthOption;
        private bool seventhOption;
        private EventHandler thirdHandler;
        private ManualResetEvent secondStopEvent;
        private Thread secondWorker;
        internal byte[] cachedBytes;

        #endregion

        #endregion

        #region Public Interface

        #region Constructors

        /// <summary>
        /// Stores the key through FreeServer after the parameterless constructor has set every
        /// default field.
        /// </summary>
        public ControlService(string key) : this()
        {
            FreeServer = key;
        }

        /// <summary>
        /// Chains through this(key), so the key is in place before the LicenseCode setter runs
        /// CheckStatus on the new code right away.
        /// </summary>
        public ControlService(string code, string key) : this(key)
        {
            LicenseCode = code;
        }

        /// <summary>
        /// Passes string.Empty as the storage value, so whichever of the three properties matches
        /// storage receives an empty string.
        /// </summary>
        public ControlService(ToolboxSet storage, string key) : this(storage, string.Empty, key)
        {
        }

        /// <summary>
        /// Records storage and then routes storageValue to at most one property. Each if compares
        /// against a different value, so when storage matches none of them, storageValue is
        /// dropped. The key is assigned last.
        /// </summary>
        public ControlService(ToolboxSet storage, string storageValue, string key) : this()
        {
            ResolveDrive = storage;
            if ((int)storage == StreamLoader.ExtractActivator(9948))
            {
                NavigatePane = storageValue;
            }
            if ((int)storage == StreamLoader.ExtractActivator(9952))
            {
                OrderDatabase = storageValue;
            }
            if ((int)storage == StreamLoader.ExtractActivator(9956))
            {
                DisableMenuItem = storageValue;
            }
            FreeServer = key;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ControlService()
        {
            // Field order matters: canSetProperties is set before ResetProperties runs at the end.
            // When it reads as true, that call returns early, and the limit fields keep their
            // runtime defaults; all numeric shorts stay 0 and paneKind, dateFrom and dateTo stay
            // unset.
            codeBytes = NodeStream.idDisposed;
            projectKind = (ProjectStack)StreamLoader.ExtractActivator(9960);
            viewKind = (ViewCollection)StreamLoader.ExtractActivator(9964);
            canSetProperties = StreamLoader.ExtractActivator(9968) != 0;
            firstOption = StreamLoader.ExtractActivator(9972) != 0;
            secondOption = StreamLoader.ExtractActivator(9976) != 0;
            statusDetails = new Hashtable();
            serialText = FunctionInvoker.idDisposed;
            thirdOption = StreamLoader.ExtractActivator(9980) != 0;
            fourthOption = StreamLoader.ExtractActivator(9984) != 0;
            partitionKind = (PartitionEditor)StreamLoader.ExtractActivator(9988);
            storageKind = (ToolboxSet)StreamLoader.ExtractActivator(9992);
            firstSetting = string.Empty;
            secondSetting = string.Empty;
            thirdSetting = string.Empty;
            verificationKey = string.Empty;
            fifthOption = StreamLoader.ExtractActivator(9996) != 0;
            windowAttribute = (WindowAttribute)StreamLoader.ExtractActivator(10000);
            fourthSetting = string.Empty;
            counterValue = StreamLoader.ExtractActivator(10004);
            sixthOption = StreamLoader.ExtractActivator(10008) != 0;
            seventhOption = StreamLoader.ExtractActivator(10012) != 0;
            // Copies the shared static default mode for this instance.
            mode = defaultMode;
            statusFlags = (Window)StreamLoader.ExtractActivator(10016);
            // Sets status to its starting value. If that value is 0, the first getter call
            // triggers validation.
            status = (ClientCollection)StreamLoader.ExtractActivator(10020);
            // Runs after every other default has been set, so the limit fields get their values
            // last.
            ResetProperties();
            userData = string.Empty;
        }

        #endregion

        #region Mode

        /// <summary>
        /// Each of the three properties casts the shared defaultMode to int and compares it with
        /// one looked-up value. At most one of them can be true for a given value of defaultMode,
        /// and possibly none.
        /// </summary>
        internal static bool IsDefaultModeFirst
        {
            get { return (int)defaultMode == StreamLoader.ExtractActivator(5008); }
        }

        internal static bool IsDefaultModeSecond
        {
            get { return (int)defaultMode == StreamLoader.ExtractActivator(5012); }
        }

        internal static bool IsDefaultModeThird
        {
            get { return (int)defaultMode == StreamLoader.ExtractActivator(5016); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resets all license properties to their defaults, unless properties may be set
        /// </summary>
        internal void ResetProperties()
        {
            // While properties may be set, the caller's own values are kept. Both the LicenseCode
            // setter and the constructor rely on this early return.
            if (canSetProperties)
            {
                return;
            }
            paneKind = (PaneSet)StreamLoader.ExtractActivator(5020);
            customData = NodeStream.idDisposed;
            dateFrom = DateTime.MinValue;
            dateTo = DateTime.MaxValue;
            nextCheckTime = DateTime.MaxValue;
            // Clears both byte buffers in one chained assignment, so neither keeps data from an
            // earlier code.
            extraBytes = cachedBytes = null;
            extraText = string.Empty;
            maxCount1 = (short)StreamLoader.ExtractActivator(5024);
            maxCount2 = (short)StreamLoader.ExtractActivator(5028);
            maxCount3 = (short)StreamLoader.ExtractActivator(5032);
            maxCount4 = (short)StreamLoader.ExtractActivator(5036);
            maxExecutions = (short)StreamLoader.ExtractActivator(5040);
            maxMinutes = (short)StreamLoader.ExtractActivator(5044);
            maxUsages = (short)StreamLoader.ExtractActivator(5048);
            maxDays = (short)StreamLoader.ExtractActivator(5052);
            flags = (VectorSet)StreamLoader.ExtractActivator(5056);
            projectKind = (ProjectStack)StreamLoader.ExtractActivator(5060);
            viewKind = (ViewCollection)StreamLoader.ExtractActivator(5064);
            codeBytes = NodeStream.idDisposed;
            activeText = FunctionInvoker.idDisposed;
            options = FunctionInvoker.idDisposed;
            // Resets duration through a ref argument, so the field itself is updated in place.
            OutlineDictionary.ExtractActivator(ref duration);
            counterValue = StreamLoader.ExtractActivator(5068);
            assemblyName = EmulatorStream.idDisposed;
        }

        /// <summary>
        /// The license code
        /// </summary>
        public string LicenseCode
        {
            get { return licenseCode; }
            set
            {
                // When ReduceToolbox reports true for the new code, the setter throws before any
                // field changes, and the old code and status stay intact.
                if (ReduceToolbox(value))
                {
                    throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(7219));
                }
                // Stores the value as ActivatorTable.DisconnectToolbar returns it, so the getter
                // may not hand back exactly the string that was assigned.
                licenseCode = ActivatorTable.DisconnectToolbar(value);
                statusMessage = FunctionInvoker.idDisposed;
                // statusFlags is replaced before Dispose runs, so the statusFlags check in
                // Dispose(bool) compares against this new value. ClearStatus does the opposite.
                statusFlags = (Window)StreamLoader.ExtractActivator(5072);
                status = (ClientCollection)StreamLoader.ExtractActivator(5076);
                deploymentSite = Deployment.idDisposed;
                conditionSite = ClientStack.idDisposed;
                Dispose();
                ToolbarSerializer.ExtractActivator(statusDetails);
                // Validates the new code at once. On failure ResetProperties reloads the limits,
                // unless canSetProperties makes it return early.
                if (!CheckStatus())
                {
                    ResetProperties();
                }
            }
        }

        /// <summary>
        /// Clears the validation status so that the license is checked again
        /// </summary>
        public void ClearStatus()
        {
            // Dispose runs before statusFlags is replaced, so Dispose(bool) sees the flags left by
            // the previous validation. The next getter then validates again, because status is
            // reset here.
            Dispose();
            statusMessage = FunctionInvoker.idDisposed;
            statusFlags = (Window)StreamLoader.ExtractActivator(5080);
            status = (ClientCollection)StreamLoader.ExtractActivator(5084);
            deploymentSite = Deployment.idDisposed;
            conditionSite = ClientStack.idDisposed;
            ToolbarSerializer.ExtractActivator(statusDetails);
        }

        /// <summary>
        /// Free data attached by the caller
        /// </summary>
        public string UserData
        {
            get { return userData; }
            set { userData = value; }
        }

        /// <summary>
        /// Public entry point for the cached check. Repeated calls cost nothing after the first
        /// one, until LicenseCode or ClearStatus resets status.
        /// </summary>
        public bool IsValid()
        {
            return CheckStatus();
        }

        /// <summary>
        /// Validates the license once and returns whether it is valid
        /// </summary>
        internal bool CheckStatus()
        {
            // Guards the single verification run. Once status holds any nonzero value, later calls
            // skip straight to the final comparison.
            if ((int)status == 0)
            {
                try
                {
                    // Starts with FunctionInvoker.idDisposed; TryVerify overwrites it only on its
                    // two early-failure paths.
                    string message = FunctionInvoker.idDisposed;
                    // A true result from TryVerify stores the value for 5092, and a false one
                    // stores the value for 5088.
                    status = (ClientCollection)(TryVerify(ref message) ? StreamLoader.ExtractActivator(5092) : StreamLoader.ExtractActivator(5088));
                    // The message is recorded only when it is non-null and
                    // ConfigOptions.ExtractActivator returns nonzero for it. It is wrapped by
                    // NetworkEditor.ExtractActivator before it goes into statusDetails.
                    if (message != null)
                    {
                        if (ConfigOptions.ExtractActivator(message) != 0)
                        {
                            MenuItemQueue.ExtractActivator(statusDetails, (object)(Window)StreamLoader.ExtractActivator(5096), NetworkEditor.ExtractActivator(message));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from verification becomes a stored status and a statusDetails
                    // entry, so callers of CheckStatus never see it thrown.
                    status = (ClientCollection)StreamLoader.ExtractActivator(5100);
                    MenuItemQueue.ExtractActivator(statusDetails, (object)(Window)StreamLoader.ExtractActivator(5104), ex);
                }
            }
            // Validity is equality with one specific value. Any other stored status, including the
            // one set after an exception, counts as invalid.
            return (int)status == StreamLoader.ExtractActivator(5108);
        }

        #endregion

        #region Days

        public short MaxDays
        {
            get
            {
                // The result is ignored; the call only makes sure validation has run before the
                // field is read.
                CheckStatus();
                return maxDays;
            }
            set
            {
                // The same guard and exception appear in every public limit and option setter.
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                // The value is stored even when the range test below turns its flag bit off.
                maxDays = value;
                // A value at or below the first bound, or at or above the second, counts as "no
                // limit" and ANDs flags with a mask. Anything strictly between them ORs in the bit
                // that HasMaxDays tests.
                if (maxDays <= StreamLoader.ExtractActivator(5112) || maxDays >= StreamLoader.ExtractActivator(5116))
                {
                    flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5120));
                    return;
                }
                flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5124));
            }
        }

        public bool HasMaxDays
        {
            get
            {
                CheckStatus();
                // Masks flags, maps a match with the value for 5132 to 1 and a mismatch to 0, and
                // then compares that 1 or 0 with the value for 5136. The same pattern is used by
                // every Has and Option getter.
                return (((int)flags & StreamLoader.ExtractActivator(5128)) == StreamLoader.ExtractActivator(5132) ? 1 : 0) == StreamLoader.ExtractActivator(5136);
            }
        }

        #endregion

        #region Executions

        public short MaxExecutions
        {
            get
            {
                CheckStatus();
                return maxExecutions;
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                maxExecutions = value;
                // Uses the same exclusive range test as MaxDays, with its own bounds and masks.
                if (maxExecutions <= StreamLoader.ExtractActivator(5140) || maxExecutions >= StreamLoader.ExtractActivator(5144))
                {
                    flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5148));
                    return;
                }
                flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5152));
            }
        }

        public bool HasMaxExecutions
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5156)) == StreamLoader.ExtractActivator(5160) ? 1 : 0) == StreamLoader.ExtractActivator(5164);
            }
        }

        public short ExecutionsUsed
        {
            get
            {
                // Tracks whether this call created executionCounter, so the finally block releases
                // only a counter made here.
                bool created = (byte)StreamLoader.ExtractActivator(5168) != 0;
                try
                {
                    CheckStatus();
                    // When the flag test matches, the getter returns a fixed value without
                    // touching the counter.
                    if (((int)flags & StreamLoader.ExtractActivator(5172)) == StreamLoader.ExtractActivator(5176))
                    {
                        return (short)StreamLoader.ExtractActivator(5180);
                    }
                    if (executionCounter == null)
                    {
                        // Builds the counter with maxExecutions as its first two arguments and a
                        // value derived from licenseCode.
                        executionCounter = new VectorToken(maxExecutions, maxExecutions, ActivatorTree.ExtractActivator(PluginInfo.ExtractActivator(7492), licenseCode));
                        created = (byte)StreamLoader.ExtractActivator(5184) != 0;
                    }
                    if (AspectTree.ExtractActivator(executionCounter, StreamLoader.ExtractActivator(5188), StreamLoader.ExtractActivator(5192) != 0))
                    {
                        // Used is the maximum minus what the counter reports, plus an offset. For
                        // example, with MaxExecutions 10 and remaining 7, the getter returns 3.
                        int remaining = executionCounter.ExtractActivator(StreamLoader.ExtractActivator(5196)) + StreamLoader.ExtractActivator(5200);
                        return (short)(MaxExecutions - remaining);
                    }
                    return MaxExecutions;
                }
                catch
                {
                    // Any failure while reading the counter reports the full maximum as used, so
                    // ExecutionsLeft then comes out at its floor or at 0.
                    return MaxExecutions;
                }
                finally
                {
                    // Releasing the counter has its own try block, so an error during release
                    // cannot replace the value already being returned.
                    try
                    {
                        if (created && executionCounter != null)
                        {
                            BitmapQueue.ExtractActivator(executionCounter);
                            executionCounter = PackageInfo.idDisposed;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        public short ExecutionsLeft
        {
            get
            {
                // Reads both properties, and each runs CheckStatus. The short subtraction is done
                // in int and then cast back: for example, 10 - 3 gives 7, while 32767 - (-1) gives
                // 32768, which wraps to -32768.
                short left = (short)(MaxExecutions - ExecutionsUsed);
                // Values below the first looked-up bound are replaced by a second looked-up value,
                // so the result never falls under that floor.
                if (left < StreamLoader.ExtractActivator(5204))
                {
                    left = (short)StreamLoader.ExtractActivator(5208);
                }
                return left;
            }
        }

        #endregion

        #region Minutes

        public short MaxMinutes
        {
            get
            {
                CheckStatus();
                return maxMinutes;
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                maxMinutes = value;
                // Uses the same exclusive range test as MaxDays, with its own bounds and masks.
                if (maxMinutes <= StreamLoader.ExtractActivator(5212) || maxMinutes >= StreamLoader.ExtractActivator(5216))
                {
                    flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5220));
                    return;
                }
                flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5224));
            }
        }

        public bool HasMaxMinutes
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5228)) == StreamLoader.ExtractActivator(5232) ? 1 : 0) == StreamLoader.ExtractActivator(5236);
            }
        }

        public short MinutesUsed
        {
            get
            {
                CheckStatus();
                // When the bit tested here is set in statusFlags, all minutes count as used, which
                // makes MinutesLeft reach its floor.
                if (((int)statusFlags & StreamLoader.ExtractActivator(5240)) != 0)
                {
                    return MaxMinutes;
                }
                // Without a running timer there is nothing to measure, so a fixed value is
                // returned.
                if (usageTimer == null)
                {
                    return (short)StreamLoader.ExtractActivator(5244);
                }
                if (((int)flags & StreamLoader.ExtractActivator(5248)) != StreamLoader.ExtractActivator(5252))
                {
                    // The elapsed span is computed from DomainAttribute.ExtractActivator() and the
                    // timer's gw value, and Context.ExtractActivator reduces it to the number that
                    // is cast to short.
                    TimeSpan elapsed = OptionsSettings.ExtractActivator(DomainAttribute.ExtractActivator(), usageTimer.gw);
                    return (short)Context.ExtractActivator(ref elapsed);
                }
                return (short)StreamLoader.ExtractActivator(5256);
            }
        }

        public short MinutesLeft
        {
            get
            {
                short left = (short)(MaxMinutes - MinutesUsed);
                if (left < StreamLoader.ExtractActivator(5260))
                {
                    left = (short)StreamLoader.ExtractActivator(5264);
                }
                return left;
            }
        }

        #endregion

        #region Usages

        public short MaxUsages
        {
            get
            {
                CheckStatus();
                return maxUsages;
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                maxUsages = value;
                // Uses the same exclusive range test as MaxDays, with its own bounds and masks.
                if (maxUsages <= StreamLoader.ExtractActivator(5268) || maxUsages >= StreamLoader.ExtractActivator(5272))
                {
                    flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5276));
                    return;
                }
                flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5280));
            }
        }

        public short UsagesUsed
        {
            get
            {
                CheckStatus();
                // Reads the stored count only when the flag test differs from 5288; otherwise a
                // fixed value is returned.
                if (((int)flags & StreamLoader.ExtractActivator(5284)) != StreamLoader.ExtractActivator(5288))
                {
                    return (short)UsageStore.DeployProject;
                }
                return (short)StreamLoader.ExtractActivator(5292);
            }
            // Unlike the Max setters, this one does not check canSetProperties. A write is
            // silently dropped when the flag test fails.
            set
            {
                CheckStatus();
                if (((int)flags & StreamLoader.ExtractActivator(5296)) != StreamLoader.ExtractActivator(5300))
                {
                    UsageStore.DeployProject = value;
                }
            }
        }

        public short UsagesLeft
        {
            get
            {
                // Computed like ExecutionsLeft: the same int subtraction and short wrap, and the
                // same floor replacement.
                short left = (short)(MaxUsages - UsagesUsed);
                if (left < StreamLoader.ExtractActivator(5304))
                {
                    left = (short)StreamLoader.ExtractActivator(5308);
                }
                return left;
            }
        }

        public bool HasMaxUsages
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5312)) == StreamLoader.ExtractActivator(5316) ? 1 : 0) == StreamLoader.ExtractActivator(5320);
            }
        }

        #endregion

        #region Counter 1

        public short MaxCount1
        {
            get
            {
                CheckStatus();
                return maxCount1;
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                maxCount1 = value;
                // Unlike the Days, Executions, Minutes and Usages setters, the upper bound here is
                // tested only for equality. A value above it still turns the limit bit on.
                if (maxCount1 <= StreamLoader.ExtractActivator(5324) || maxCount1 == StreamLoader.ExtractActivator(5328))
                {
                    flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5332));
                    return;
                }
                flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5336));
            }
        }

        public bool HasMaxCount1
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5340)) == StreamLoader.ExtractActivator(5344) ? 1 : 0) == StreamLoader.ExtractActivator(5348);
            }
        }

        #endregion

        #region Counter 2

        public short MaxCount2
        {
            get
            {
                CheckStatus();
                return maxCount2;
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                maxCount2 = value;
                // Same test as MaxCount1: at or below the first bound, or equal to the second,
                // ANDs the mask; otherwise the limit bit is ORed in.
                if (maxCount2 <= StreamLoader.ExtractActivator(5352) || maxCount2 == StreamLoader.ExtractActivator(5356))
                {
                    flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5360));
                    return;
                }
                flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5364));
            }
        }

        /// <summary>
        /// Backed by UsageStore.DisconnectToolbar and gated by a flag test. The setter silently
        /// ignores writes when the test fails and does not check canSetProperties.
        /// </summary>
        public short CountUsed2
        {
            get
            {
                CheckStatus();
                if (((int)flags & StreamLoader.ExtractActivator(5368)) != StreamLoader.ExtractActivator(5372))
                {
                    return (short)UsageStore.DisconnectToolbar;
                }
                return (short)StreamLoader.ExtractActivator(5376);
            }
            set
            {
                CheckStatus();
                if (((int)flags & StreamLoader.ExtractActivator(5380)) != StreamLoader.ExtractActivator(5384))
                {
                    UsageStore.DisconnectToolbar = value;
                }
            }
        }

        public short CountLeft2
        {
            get
            {
                // Same int subtraction, short wrap and floor as the other Left properties.
                short left = (short)(MaxCount2 - CountUsed2);
                if (left < StreamLoader.ExtractActivator(5388))
                {
                    left = (short)StreamLoader.ExtractActivator(5392);
                }
                return left;
            }
        }

        public bool HasMaxCount2
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5396)) == StreamLoader.ExtractActivator(5400) ? 1 : 0) == StreamLoader.ExtractActivator(5404);
            }
        }

        #endregion

        #region Counter 3

        public short MaxCount3
        {
            get
            {
                CheckStatus();
                return maxCount3;
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                maxCount3 = value;
                // Same equality-based upper check as MaxCount1 and MaxCount2.
                if (maxCount3 <= StreamLoader.ExtractActivator(5408) || maxCount3 == StreamLoader.ExtractActivator(5412))
                {
                    flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5416));
                    return;
                }
                flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5420));
            }
        }

        /// <summary>
        /// Backed by UsageStore.TestProcess. Reads and writes work the same way as CountUsed2,
        /// including the ignored write when the flag test fails.
        /// </summary>
        public short CountUsed3
        {
            get
            {
                CheckStatus();
                if (((int)flags & StreamLoader.ExtractActivator(5424)) != StreamLoader.ExtractActivator(5428))
                {
                    return (short)UsageStore.TestProcess;
                }
                return (short)StreamLoader.ExtractActivator(5432);
            }
            set
            {
                CheckStatus();
                if (((int)flags & StreamLoader.ExtractActivator(5436)) != StreamLoader.ExtractActivator(5440))
                {
                    UsageStore.TestProcess = value;
                }
            }
        }

        public short CountLeft3
        {
            get
            {
                // Same int subtraction, short wrap and floor as the other Left properties.
                short left = (short)(MaxCount3 - CountUsed3);
                if (left < StreamLoader.ExtractActivator(5444))
                {
                    left = (short)StreamLoader.ExtractActivator(5448);
                }
                return left;
            }
        }

        public bool HasMaxCount3
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5452)) == StreamLoader.ExtractActivator(5456) ? 1 : 0) == StreamLoader.ExtractActivator(5460);
            }
        }

        #endregion

        #region Counter 4

        public short MaxCount4
        {
            get
            {
                CheckStatus();
                return maxCount4;
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                maxCount4 = value;
                // Same equality-based upper check as the other counters.
                if (maxCount4 <= StreamLoader.ExtractActivator(5464) || maxCount4 == StreamLoader.ExtractActivator(5468))
                {
                    flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5472));
                    return;
                }
                flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5476));
            }
        }

        /// <summary>
        /// Backed by UsageStore.OrderStore, with the same gated read and silently ignored write as
        /// CountUsed2 and CountUsed3.
        /// </summary>
        public short CountUsed4
        {
            get
            {
                CheckStatus();
                if (((int)flags & StreamLoader.ExtractActivator(5480)) != StreamLoader.ExtractActivator(5484))
                {
                    return (short)UsageStore.OrderStore;
                }
                return (short)StreamLoader.ExtractActivator(5488);
            }
            set
            {
                CheckStatus();
                if (((int)flags & StreamLoader.ExtractActivator(5492)) != StreamLoader.ExtractActivator(5496))
                {
                    UsageStore.OrderStore = value;
                }
            }
        }

        public short CountLeft4
        {
            get
            {
                // Same int subtraction, short wrap and floor as the other Left properties.
                short left = (short)(MaxCount4 - CountUsed4);
                if (left < StreamLoader.ExtractActivator(5500))
                {
                    left = (short)StreamLoader.ExtractActivator(5504);
                }
                return left;
            }
        }

        public bool HasMaxCount4
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5508)) == StreamLoader.ExtractActivator(5512) ? 1 : 0) == StreamLoader.ExtractActivator(5516);
            }
        }

        #endregion

        #region Options

        /// <summary>
        /// Each Option property owns one bit of flags. Its getter uses the masked 1-or-0
        /// comparison, and its setter ORs the bit in for true and ANDs it out for false.
        /// </summary>
        public bool Option1
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5520)) == StreamLoader.ExtractActivator(5524) ? 1 : 0) == StreamLoader.ExtractActivator(5528);
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                // True takes the OR path and returns early; false falls through to the AND mask.
                if (value)
                {
                    flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5532));
                    return;
                }
                flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5536));
            }
        }

        public bool Option2
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5540)) == StreamLoader.ExtractActivator(5544) ? 1 : 0) == StreamLoader.ExtractActivator(5548);
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                if (value)
                {
                    flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5552));
                    return;
                }
                flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5556));
            }
        }

        public bool Option3
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5560)) == StreamLoader.ExtractActivator(5564) ? 1 : 0) == StreamLoader.ExtractActivator(5568);
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                if (value)
                {
                    flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5572));
                    return;
                }
                flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5576));
            }
        }

        public bool Option4
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5580)) == StreamLoader.ExtractActivator(5584) ? 1 : 0) == StreamLoader.ExtractActivator(5588);
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                if (value)
                {
                    flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5592));
                    return;
                }
                flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5596));
            }
        }

        public bool Option5
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5600)) == StreamLoader.ExtractActivator(5604) ? 1 : 0) == StreamLoader.ExtractActivator(5608);
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                if (value)
                {
                    flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5612));
                    return;
                }
                flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5616));
            }
        }

        public bool Option6
        {
            get
            {
                CheckStatus();
                return (((int)flags & StreamLoader.ExtractActivator(5620)) == StreamLoader.ExtractActivator(5624) ? 1 : 0) == StreamLoader.ExtractActivator(5628);
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                if (value)
                {
                    flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5632));
                    return;
                }
                flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5636));
            }
        }

        #endregion

        #region Verification

        /// <summary>
        /// Verifies the license code against the verification key
        /// </summary>
        /// <param name="message">Receives the reason when verification is not possible</param>
        /// <returns>true if the license code is valid</returns>
        internal bool TryVerify(ref string message)
        {
            // The checks run in order: the license code first, then the key. Only the first
            // failure sets message, and then the result is the false-or-true value looked up for
            // that case.
            if (ActivatorTable.ma(licenseCode))
            {
                message = PluginInfo.ExtractActivator(7507);
                return StreamLoader.ExtractActivator(5640) != 0;
            }
            // A key counts as unusable when the string check matches or
            // ActivatorTable.ExtractActivator matches the key bytes.
            if (ActivatorTable.ma(verificationKey) || ActivatorTable.ExtractActivator((Array)verificationKeyBytes))
            {
                message = PluginInfo.ExtractActivator(7803);
                return StreamLoader.ExtractActivator(5644) != 0;
            }
            // Both inputs passed, so the verdict comes entirely from StreamList.ExtractActivator,
            // which gets this instance and the key bytes.
            return StreamList.ExtractActivator(this, verificationKeyBytes);
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            // Runs the teardown first and then passes the instance to
            // DeviceDictionary.ExtractActivator. The LicenseCode setter and ClearStatus call this
            // too, so it runs on every status reset, not only at end of life.
            Dispose(StreamLoader.ExtractActivator(5648) != 0);
            DeviceDictionary.ExtractActivator(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // The teardown runs only when statusFlags differs from the looked-up value, so
                    // calling Dispose again after a reset can skip it.
                    if ((int)statusFlags != StreamLoader.ExtractActivator(5652))
                    {
                        // Six calls run in a fixed order. Because of the catch below, a failure in
                        // any of them stops the rest without being reported.
                        InsertVector(StreamLoader.ExtractActivator(5656) != 0);
                        ki();
                        DisconnectXmlFile();
                        lc();
                        ReduceToolbox(StreamLoader.ExtractActivator(5660) != 0);
                        DisableAddin();
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Custom Data

        internal byte[] CustomData
        {
            get
            {
                CheckStatus();
                return customData;
            }
            set
            {
                if (!canSetProperties)
                {
                    throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
                }
                if (value != null)
                {
                    // A null value skips the size check. Any other value whose size is larger than
                    // the looked-up limit is rejected before any state changes.
                    if ((int)DiskContext.ExtractActivator(value) > StreamLoader.ExtractActivator(5664))
                    {
                        throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(8015));
                    }
                }
                // Stores what ActivatorTable.TestProcess returns for the value, and then sets or
                // clears the custom-data bit in flags from that stored result.
                customData = ActivatorTable.TestProcess(value);
                if (!ActivatorTable.ExtractActivator((Array)customData))
                {
                    flags = (VectorSet)((int)flags | StreamLoader.ExtractActivator(5668));
                    return;
                }
                flags = (VectorSet)((int)flags & StreamLoader.ExtractActivator(5672));
            }
        }

        #endregion

        #endregion
    }
}
