/*
 * Holds a license string plus a set of usage limits, counters, option bits, custom data and a
 * start/end date window, and validates the license lazily before any of them are read. Setting
 * LicenseString stores the string, reassigns the cached status and collaborators, releases held
 * resources, hands the errors table to ClientDesigner and then runs EnsureValid, falling back to
 * ResetLimits when that returns false. EnsureValid runs CheckLicense only while status is zero and
 * caches the outcome in status, so later reads reuse it until LicenseString or Reset reassigns
 * status. Limit, option and data setters throw unless allowEdit is true, and each one stores its
 * value and sets or clears one bit of limitFlags; the matching getters and Has* properties read
 * back after EnsureValid.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;
using SyroNor.Core.Configuration.Registry;
using SyroNor.Utility.Collections;
using SyroNor.Utility.Data;
using SyroNor.Utility.Diagnostics;
using SyroNor.Utility.Enumerations;

namespace SyroNor.Utility
{
    /// <summary>
    /// contain options
    /// </summary>
    [ComVisible(true)]
    [Guid("D5C6A29A-0399-46ad-880C-33F3A8A5B19F")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    internal partial class ResourceOptions
    {
        #region -- Constructs --

        /// <summary>
        /// Field initializers run before this body, so allowEdit already holds its initial value
        /// here; when it is true ResetLimits returns at once and the initializer values stand
        /// unchanged.
        /// </summary>
        public ResourceOptions()
        {
            this.ResetLimits();
            // The cancelPosition field starts as null, so this step makes UserText return an empty
            // string rather than null on every constructed instance.
            this.cancelPosition = string.Empty;
        }

        /// <summary>
        /// Chains to the default constructor first, so SplitDisk is assigned only after the limits
        /// and dates have been reset.
        /// </summary>
        public ResourceOptions(string p_sOptions)
            : this()
        {
            this.SplitDisk = p_sOptions;
        }

        /// <summary>
        /// The options are applied through this(p_sOptions) before the license is set, so whatever
        /// SplitDisk assigns is already in place when the LicenseString setter runs EnsureValid and
        /// CheckLicense.
        /// </summary>
        public ResourceOptions(string p_sLicenses, string p_sOptions)
            : this(p_sOptions)
        {
            this.LicenseString = p_sLicenses;
        }

        /// <summary>
        /// Passes an empty license text, so whichever of EnableResource, ChangePage or
        /// FormatControl the resolver value selects receives an empty string.
        /// </summary>
        public ResourceOptions(CommandResolver p_nLicenses, string p_sOptions)
            : this(p_nLicenses, string.Empty, p_sOptions)
        {
        }

        /// <summary>
        /// Records the resolver in ViewPage and routes the license text by comparing it with
        /// Settings, Styles and Toolbars in turn; a resolver equal to none of them leaves the text
        /// unused, while the options are still applied.
        /// </summary>
        public ResourceOptions(CommandResolver p_nCopyright, string p_sLicenses, string p_sOptions)
            : this()
        {
            this.ViewPage = p_nCopyright;
            if (p_nCopyright == CommandResolver.Settings)
                this.EnableResource = p_sLicenses;
            if (p_nCopyright == CommandResolver.Styles)
                this.ChangePage = p_sLicenses;
            if (p_nCopyright == CommandResolver.Toolbars)
                this.FormatControl = p_sLicenses;
            // The options are assigned last, after ViewPage and the routed license text, whatever
            // the resolver value was.
            this.SplitDisk = p_sOptions;
        }
        #endregion


        #region -- Function Sets --

        private const string LicensePropertyReadOnly = "Setting a license property is not allowed.";

        internal const int StackQueue = 0x1f;

        /// <summary>
        /// Shared by every instance; the three mode properties test this static value directly, and
        /// each new instance copies it into optionsSet when its fields initialize.
        /// </summary>
        internal static OptionsQueue OptionsSet = OptionsQueue.StyleNode;
        #endregion


        #region -- Fields --

        
        /// <summary>
        /// Instance snapshot of the static OptionsSet taken when the object is created, so changing
        /// the static value later does not change optionsSet on instances that already exist.
        /// </summary>
        internal OptionsQueue optionsSet = OptionsSet;

        #region -- Properties Backup --
        internal string assemblyReference = string.Empty;
        internal string projectName = string.Empty;
        internal string parentHandler = string.Empty;
        internal string pathDisposed = string.Empty;
        internal string pathEnabled = string.Empty;

        internal string rootLog;
        internal string handlerID;

        #region -- Internal Fields --
        /// <summary>
        /// Stays null until LicenseString is assigned; CheckLicense tests it with ContextEditor.lh
        /// before anything else.
        /// </summary>
        internal string licenseString = null;
        internal string cancelPosition = null;
        /// <summary>
        /// Starts as null; CheckLicense tests it together with pathDisposed and only passes it to
        /// ProcessSite.GenerateCondition when both tests fail.
        /// </summary>
        internal byte[] validationKey = null;
        internal byte[] extraData = FileResolver.timerInitialized;
        /// <summary>
        /// Bit set shared by all limits, options, custom data and helper kind: every setter ORs in
        /// one mask or ANDs with another, and every Has* and option getter masks it to test one
        /// bit.
        /// </summary>
        internal SymbolEditor limitFlags;
        internal ImageStack imageStack = (ImageStack)WindowSettings.GenerateCondition(9596);
        internal TreeNodeSite treeNodeSite = (TreeNodeSite)WindowSettings.GenerateCondition(9600);
        /// <summary>
        /// Cached validation result: zero means no check has been made yet, so EnsureValid calls
        /// CheckLicense; any other value is reused as it stands.
        /// </summary>
        internal StubOptions status = (StubOptions)WindowSettings.GenerateCondition(9648);
        /// <summary>
        /// Gates every limit, option and data setter, and makes ResetLimits return without changes
        /// when true.
        /// </summary>
        internal bool allowEdit = WindowSettings.GenerateCondition(9604) != 0;
        /// <summary>
        /// The short fields back the limit properties under other names: parentLog backs
        /// ParentLimit, childManager ChildLimit, nameLength NameLimit, rootData RootLimit and
        /// filterToken FilterLimit.
        /// </summary>
        internal short baseLimit;
        internal short rangeLimit;
        internal short dayLimit;
        internal short parentLog;
        internal short childManager;
        internal short nameLength;
        internal short rootData;
        internal short filterToken;
        internal byte[] customData;
        internal SymbolHelper helperKind;

        internal DateTime startDate;
        internal DateTime endDate;
        internal TimeSpan duration;
        internal string note;
        internal byte[] extraBytes = null;
        bool delayOutput = WindowSettings.GenerateCondition(9608) != 0;
        /// <summary>
        /// Passed to ClientDesigner.GenerateCondition whenever the license is set or Reset runs,
        /// and to MenuDictionary.GenerateCondition when EnsureValid meets an error text or an
        /// exception.
        /// </summary>
        internal Hashtable errors = new Hashtable();
        private static byte[] tokenKey = null;
        internal static int rotationLength = 0;
        private EventHandler updater = null;
        /// <summary>
        /// DaysUsed returns a fixed value while this is null; otherwise its gf member is the base
        /// time that elapsed time is measured from.
        /// </summary>
        private VectorCollection designerBuffer = null;
        private EventHandler reader = null;
        private VectorCollection outputBuffer = null;
        private DiskScope diskScope = null;
        /// <summary>
        /// store reference of registry service
        /// </summary>
        internal RegistryService registryService = (RegistryService)WindowSettings.GenerateCondition(9644);
        /// <summary>
        /// Both fields are reassigned from static timerInitialized values on every LicenseString
        /// assignment and every Reset.
        /// </summary>
        private ConditionStack conditionStack;
        private FormLayout formLayout;
        internal string tokenText = SymbolToken.timerInitialized;
        private bool streamEnabled = WindowSettings.GenerateCondition(9612) != 0;
        private bool bufferStreamEnabled = WindowSettings.GenerateCondition(9616) != 0;
        private byte[] originalHash = null;
        internal string streamText;

        internal OptionsSerializer serializer = (OptionsSerializer)WindowSettings.GenerateCondition(9620);

        internal System.Reflection.AssemblyName assemblyName;
        internal System.Reflection.Assembly assembly = null;
        /// <summary>
        /// cache the Command Resolver type
        /// </summary>
        internal CommandResolver resolverType = (CommandResolver)WindowSettings.GenerateCondition(9624);
        #endregion

        LineTree lineTree = (LineTree)WindowSettings.GenerateCondition(9628);

        RegistryCollection registryCollection = null;
        internal int designInput = WindowSettings.GenerateCondition(9632);

        ManualResetEvent readyEvent = null;
        System.Threading.Thread workerThread = null;
        SelectionManager selectionManager = null;
        private DateTime descriptorDate;
        bool iconVisible = WindowSettings.GenerateCondition(9636) != 0;
        private bool descriptorEnabled = WindowSettings.GenerateCondition(9640) != 0;
        private EventHandler writer = null;
        ManualResetEvent stopEvent = null;
        System.Threading.Thread monitorThread = null;
        internal byte[] cachedBytes = null;
        #endregion
        #endregion


        #region -- Options Modes --

        /// <summary>
        /// Compares the static OptionsSet, not the instance copy optionsSet, so the result follows
        /// later changes to the static value.
        /// </summary>
        internal static bool IsPrimaryMode
        {
            get { return (int)OptionsSet == WindowSettings.GenerateCondition(4856); }
        }

        /// <summary>
        /// Same comparison as IsPrimaryMode against a different value read from
        /// WindowSettings.GenerateCondition.
        /// </summary>
        internal static bool IsSecondaryMode
        {
            get { return (int)OptionsSet == WindowSettings.GenerateCondition(4860); }
        }

        /// <summary>
        /// Same comparison against a third value, again reading the static OptionsSet.
        /// </summary>
        internal static bool IsTertiaryMode
        {
            get { return (int)OptionsSet == WindowSettings.GenerateCondition(4864); }
        }
        #endregion


        #region -- State --

        /// <summary>
        /// Returns the limits, counters, flags, data and dates to their starting values, but does
        /// nothing when allowEdit is true; the constructor calls it and the LicenseString setter
        /// calls it again when validation fails.
        /// </summary>
        internal void ResetLimits()
        {
            if (allowEdit)
                return;

            helperKind = (SymbolHelper)WindowSettings.GenerateCondition(4868);
            customData = FileResolver.timerInitialized;
            // MinValue start and MaxValue end make the date window open on both sides;
            // StartDateValue treats MinValue as the unset case.
            startDate = DateTime.MinValue;
            endDate = DateTime.MaxValue;
            descriptorDate = DateTime.MaxValue;
            // The chained assignment clears both byte arrays in one statement.
            extraBytes = cachedBytes = null;
            note = string.Empty;
            childManager = (short)WindowSettings.GenerateCondition(4872);
            nameLength = (short)WindowSettings.GenerateCondition(4876);
            rootData = (short)WindowSettings.GenerateCondition(4880);
            filterToken = (short)WindowSettings.GenerateCondition(4884);
            rangeLimit = (short)WindowSettings.GenerateCondition(4888);
            dayLimit = (short)WindowSettings.GenerateCondition(4892);
            parentLog = (short)WindowSettings.GenerateCondition(4896);
            baseLimit = (short)WindowSettings.GenerateCondition(4900);
            limitFlags = (SymbolEditor)WindowSettings.GenerateCondition(4904);
            imageStack = (ImageStack)WindowSettings.GenerateCondition(4908);
            treeNodeSite = (TreeNodeSite)WindowSettings.GenerateCondition(4912);
            extraData = FileResolver.timerInitialized;
            handlerID = SymbolToken.timerInitialized;
            // Passes duration by reference so the call can assign the field in place.
            AddinToken.GenerateCondition(ref duration);
            designInput = WindowSettings.GenerateCondition(4916);
            assemblyName = PathSite.timerInitialized;
        }

        /// <summary>
        /// The setter drives validation, so assigning a license can change every limit read
        /// afterward.
        /// </summary>
        public string LicenseString
        {
            get { return licenseString; }
            set
            {
                // Runs before any field changes, so a value rejected by kd throws and leaves the
                // previous license and its cached status intact.
                if (kd(value))
                    throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(7068));
                // Stores the result of ContextEditor.IncreaseToolbar rather than the raw value, so
                // the getter may return text that differs from what was assigned.
                licenseString = ContextEditor.IncreaseToolbar(value);
                rootLog = SymbolToken.timerInitialized;
                registryService = (RegistryService)WindowSettings.GenerateCondition(4920);
                // status is reassigned before EnsureValid runs below, and EnsureValid calls
                // CheckLicense only if this value is zero, so it decides whether the new license
                // is checked at all.
                status = (StubOptions)WindowSettings.GenerateCondition(4924);
                conditionStack = FunctionStack.timerInitialized;
                formLayout = SymbolInfo.timerInitialized;
                // Releases held resources after the fields are reassigned and before the errors
                // table is handed on and validation runs.
                Release();
                ClientDesigner.GenerateCondition(errors);
                // When validation fails, ResetLimits restores default limits, unless allowEdit is
                // true, in which case the current values are kept.
                if (!EnsureValid())
                    ResetLimits();
            }
        }

        /// <summary>
        /// Does the same field resets as the LicenseString setter but keeps the stored license,
        /// calls Release first rather than after the resets, and never validates; the next getter
        /// that calls EnsureValid performs the check.
        /// </summary>
        public void Reset()
        {
            Release();
            rootLog = SymbolToken.timerInitialized;
            registryService = (RegistryService)WindowSettings.GenerateCondition(4928);
            status = (StubOptions)WindowSettings.GenerateCondition(4932);
            conditionStack = FunctionStack.timerInitialized;
            formLayout = SymbolInfo.timerInitialized;
            ClientDesigner.GenerateCondition(errors);
        }

        /// <summary>
        /// Plain accessor over cancelPosition with no allowEdit check and no validation; null can
        /// be assigned.
        /// </summary>
        public string UserText
        {
            get { return cancelPosition; }
            set { cancelPosition = value; }
        }

        /// <summary>
        /// Public entry point that returns the same cached result as EnsureValid, checking the
        /// license only if status is still zero.
        /// </summary>
        public bool Validate()
        {
            return EnsureValid();
        }

        /// <summary>
        /// Checks the license at most once per status reset: the try block runs only when status is
        /// zero, and every path leaves status set, so repeated calls skip CheckLicense and just
        /// compare the cached value.
        /// </summary>
        internal bool EnsureValid()
        {
            if ((int)status == 0)
            {
                try
                {
                    string error = SymbolToken.timerInitialized;
                    // A true result from CheckLicense selects one status value and false selects
                    // another; both are stored before any error handling.
                    status = (StubOptions)(CheckLicense(ref error) ? WindowSettings.GenerateCondition(4940) : WindowSettings.GenerateCondition(4936));
                    // error starts from SymbolToken.timerInitialized and may be replaced by
                    // CheckLicense; it is passed on with the errors table only when it is non-null
                    // and BitmapDesigner.GenerateCondition gives a non-zero result.
                    if (error != null && BitmapDesigner.GenerateCondition(error) != 0)
                        MenuDictionary.GenerateCondition(errors, (RegistryService)WindowSettings.GenerateCondition(4944), ReferenceToken.GenerateCondition(error));
                }
                catch (Exception ex)
                {
                    // An exception from CheckLicense or the error handling is not rethrown; status
                    // gets a fixed value and the exception is passed with the errors table.
                    status = (StubOptions)WindowSettings.GenerateCondition(4948);
                    MenuDictionary.GenerateCondition(errors, (RegistryService)WindowSettings.GenerateCondition(4952), ex);
                }
            }
            // Only a status equal to this one value counts as valid, whether it was just computed
            // or cached from an earlier call.
            return (int)status == WindowSettings.GenerateCondition(4956);
        }

        /// <summary>
        /// Runs three tests in order and stops at the first that applies: the license string, then
        /// pathDisposed or validationKey, then the ProcessSite check.
        /// </summary>
        internal bool CheckLicense(ref string error)
        {
            if (ContextEditor.lh(licenseString))
            {
                // Both early exits replace error with text from TextFileDictionary and return a
                // fixed result without consulting ProcessSite.
                error = TextFileDictionary.GenerateCondition(7341);
                return WindowSettings.GenerateCondition(5440) != 0;
            }
            if (ContextEditor.lh(pathDisposed) || ContextEditor.GenerateCondition((Array)validationKey))
            {
                error = TextFileDictionary.GenerateCondition(7637);
                return WindowSettings.GenerateCondition(5444) != 0;
            }
            // Reached only when neither earlier test applied; error keeps the value the caller
            // passed in unless ProcessSite changes it through other means.
            return ProcessSite.GenerateCondition(this, validationKey);
        }

        /// <summary>
        /// NodeHelper.GenerateCondition still runs even if a step inside Release(bool) throws,
        /// because that method catches every exception.
        /// </summary>
        public void Release()
        {
            Release(WindowSettings.GenerateCondition(5448) != 0);
            NodeHelper.GenerateCondition(this);
        }

        /// <summary>
        /// Virtual so a subclass can extend it; the work runs only when releasing is true and
        /// registryService differs from one fixed value.
        /// </summary>
        protected virtual void Release(bool releasing)
        {
            try
            {
                if (releasing && (int)registryService != WindowSettings.GenerateCondition(5452))
                {
                    // Runs six steps in a fixed order; an exception stops the remaining steps and
                    // is swallowed by the empty catch, so callers never see it.
                    DisposeQueue(WindowSettings.GenerateCondition(5456) != 0);
                    jo();
                    jq();
                    GeneratePlugin();
                    UpdateToolbar(WindowSettings.GenerateCondition(5460) != 0);
                    DeleteNode();
                }
            }
            catch
            {
            }
        }
        #endregion


        #region -- Limits --

        /// <summary>
        /// The getter validates first, so a failed check that triggers ResetLimits is reflected in
        /// the returned value.
        /// </summary>
        public short BaseLimit
        {
            get
            {
                EnsureValid();
                return baseLimit;
            }
            set
            {
                // Every setter in this class starts with this check, so limits can only change on
                // an instance whose allowEdit is true.
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                baseLimit = value;
                // Unlike the other limits, this test has only a lower bound: a value at or below
                // the bound clears the bit and any larger value sets it.
                if (baseLimit <= WindowSettings.GenerateCondition(4960))
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(4964));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(4968));
            }
        }

        public bool HasBaseLimit
        {
            get
            {
                EnsureValid();
                // Masks limitFlags, compares it with one value, turns that into 1 or 0, then
                // compares with a second value; if the second value is 0 the result is the
                // inverted bit test, if 1 the direct one.
                return (((int)limitFlags & WindowSettings.GenerateCondition(4972)) == WindowSettings.GenerateCondition(4976) ? 1 : 0) == WindowSettings.GenerateCondition(4980);
            }
        }

        public short RangeLimit
        {
            get
            {
                EnsureValid();
                return rangeLimit;
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                rangeLimit = value;
                // Two-sided test: a value at or below the lower bound or at or above the upper
                // bound clears the bit; only values strictly between them set it.
                if (rangeLimit <= WindowSettings.GenerateCondition(4984) || rangeLimit >= WindowSettings.GenerateCondition(4988))
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(4992));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(4996));
            }
        }

        public bool HasRangeLimit
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5000)) == WindowSettings.GenerateCondition(5004) ? 1 : 0) == WindowSettings.GenerateCondition(5008);
            }
        }

        public short DayLimit
        {
            get
            {
                EnsureValid();
                return dayLimit;
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                dayLimit = value;
                // Same two-sided window as RangeLimit, with its own bounds and its own bit.
                if (dayLimit <= WindowSettings.GenerateCondition(5012) || dayLimit >= WindowSettings.GenerateCondition(5016))
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5020));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5024));
            }
        }

        public bool HasDayLimit
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5028)) == WindowSettings.GenerateCondition(5032) ? 1 : 0) == WindowSettings.GenerateCondition(5036);
            }
        }

        /// <summary>
        /// Checks in order: a set registryService bit returns DayLimit (so DaysRemaining comes out
        /// as the floor or zero), a null designerBuffer returns a fixed value, and the flag bit
        /// decides between measured elapsed time and another fixed value.
        /// </summary>
        public short DaysUsed
        {
            get
            {
                EnsureValid();
                if (((int)registryService & WindowSettings.GenerateCondition(5040)) != 0)
                    return DayLimit;
                if (designerBuffer == null)
                    return (short)WindowSettings.GenerateCondition(5044);
                if (((int)limitFlags & WindowSettings.GenerateCondition(5048)) != WindowSettings.GenerateCondition(5052))
                {
                    // Elapsed time runs from designerBuffer.gf to the time from
                    // AssistantLayout.GenerateCondition, and Memory converts it to a count that
                    // the short cast then narrows.
                    TimeSpan elapsed = DockingPaneEventArgs.GenerateCondition(AssistantLayout.GenerateCondition(), designerBuffer.gf);
                    return (short)Memory.GenerateCondition(ref elapsed);
                }
                return (short)WindowSettings.GenerateCondition(5056);
            }
        }

        public short DaysRemaining
        {
            get
            {
                // Subtracts in int and casts to short; for example a DayLimit of 30 with 12 days
                // used gives 18, and 40 used gives -10, which the check below replaces with the
                // floor value.
                short remaining = (short)(DayLimit - DaysUsed);
                if (remaining < WindowSettings.GenerateCondition(5060))
                    remaining = (short)WindowSettings.GenerateCondition(5064);
                return remaining;
            }
        }

        public short ParentLimit
        {
            get
            {
                EnsureValid();
                return parentLog;
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                parentLog = value;
                // Same two-sided window test as DayLimit, with bounds and mask of its own.
                if (parentLog <= WindowSettings.GenerateCondition(5068) || parentLog >= WindowSettings.GenerateCondition(5072))
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5076));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5080));
            }
        }

        /// <summary>
        /// Reads the counter from UsageStore only while the flag bit differs from the tested value;
        /// otherwise it returns a fixed number.
        /// </summary>
        public short ParentUsed
        {
            get
            {
                EnsureValid();
                if (((int)limitFlags & WindowSettings.GenerateCondition(5084)) != WindowSettings.GenerateCondition(5088))
                    return (short)this.UsageStore.FreeCondition;
                return (short)WindowSettings.GenerateCondition(5092);
            }
            set
            {
                // Unlike the limit setters this does not check allowEdit, and when the flag bit
                // does not permit it the assignment is silently dropped.
                EnsureValid();
                if (((int)limitFlags & WindowSettings.GenerateCondition(5096)) != WindowSettings.GenerateCondition(5100))
                    this.UsageStore.FreeCondition = value;
            }
        }

        public short ParentRemaining
        {
            get
            {
                // Same clamp as DaysRemaining: a ParentLimit of 10 with 3 used gives 7, and any
                // result below the floor is replaced.
                short remaining = (short)(ParentLimit - ParentUsed);
                if (remaining < WindowSettings.GenerateCondition(5104))
                    remaining = (short)WindowSettings.GenerateCondition(5108);
                return remaining;
            }
        }

        public bool HasParentLimit
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5112)) == WindowSettings.GenerateCondition(5116) ? 1 : 0) == WindowSettings.GenerateCondition(5120);
            }
        }

        public short ChildLimit
        {
            get
            {
                EnsureValid();
                return childManager;
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                childManager = value;
                // The upper test uses equality, not at-or-above, so only one exact value on the
                // high side clears the bit; the NameLimit, RootLimit and FilterLimit setters
                // follow the same pattern.
                if (childManager <= WindowSettings.GenerateCondition(5124) || childManager == WindowSettings.GenerateCondition(5128))
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5132));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5136));
            }
        }

        public bool HasChildLimit
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5140)) == WindowSettings.GenerateCondition(5144) ? 1 : 0) == WindowSettings.GenerateCondition(5148);
            }
        }

        public short NameLimit
        {
            get
            {
                EnsureValid();
                return nameLength;
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                nameLength = value;
                if (nameLength <= WindowSettings.GenerateCondition(5152) || nameLength == WindowSettings.GenerateCondition(5156))
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5160));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5164));
            }
        }

        public short NameUsed
        {
            get
            {
                EnsureValid();
                // Counter comes from UsageStore.IncreaseToolbar, with the same flag gate as
                // ParentUsed.
                if (((int)limitFlags & WindowSettings.GenerateCondition(5168)) != WindowSettings.GenerateCondition(5172))
                    return (short)this.UsageStore.IncreaseToolbar;
                return (short)WindowSettings.GenerateCondition(5176);
            }
            set
            {
                EnsureValid();
                if (((int)limitFlags & WindowSettings.GenerateCondition(5180)) != WindowSettings.GenerateCondition(5184))
                    this.UsageStore.IncreaseToolbar = value;
            }
        }

        public short NameRemaining
        {
            get
            {
                // Clamped the same way as the other Remaining properties, through NameLimit and
                // NameUsed, each of which validates first.
                short remaining = (short)(NameLimit - NameUsed);
                if (remaining < WindowSettings.GenerateCondition(5188))
                    remaining = (short)WindowSettings.GenerateCondition(5192);
                return remaining;
            }
        }

        public bool HasNameLimit
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5196)) == WindowSettings.GenerateCondition(5200) ? 1 : 0) == WindowSettings.GenerateCondition(5204);
            }
        }

        public short RootLimit
        {
            get
            {
                EnsureValid();
                return rootData;
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                rootData = value;
                if (rootData <= WindowSettings.GenerateCondition(5208) || rootData == WindowSettings.GenerateCondition(5212))
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5216));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5220));
            }
        }

        public short RootUsed
        {
            get
            {
                EnsureValid();
                // Counter comes from UsageStore.EnableStream; the setter below has no allowEdit
                // check.
                if (((int)limitFlags & WindowSettings.GenerateCondition(5224)) != WindowSettings.GenerateCondition(5228))
                    return (short)this.UsageStore.EnableStream;
                return (short)WindowSettings.GenerateCondition(5232);
            }
            set
            {
                EnsureValid();
                if (((int)limitFlags & WindowSettings.GenerateCondition(5236)) != WindowSettings.GenerateCondition(5240))
                    this.UsageStore.EnableStream = value;
            }
        }

        public short RootRemaining
        {
            get
            {
                // RootLimit minus RootUsed, with results below the floor replaced by the floor
                // value.
                short remaining = (short)(RootLimit - RootUsed);
                if (remaining < WindowSettings.GenerateCondition(5244))
                    remaining = (short)WindowSettings.GenerateCondition(5248);
                return remaining;
            }
        }

        public bool HasRootLimit
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5252)) == WindowSettings.GenerateCondition(5256) ? 1 : 0) == WindowSettings.GenerateCondition(5260);
            }
        }

        public short FilterLimit
        {
            get
            {
                EnsureValid();
                return filterToken;
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                filterToken = value;
                if (filterToken <= WindowSettings.GenerateCondition(5264) || filterToken == WindowSettings.GenerateCondition(5268))
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5272));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5276));
            }
        }

        public short FilterUsed
        {
            get
            {
                EnsureValid();
                // Counter comes from UsageStore.CleanView under the same gate as the other Used
                // properties.
                if (((int)limitFlags & WindowSettings.GenerateCondition(5280)) != WindowSettings.GenerateCondition(5284))
                    return (short)this.UsageStore.CleanView;
                return (short)WindowSettings.GenerateCondition(5288);
            }
            set
            {
                EnsureValid();
                if (((int)limitFlags & WindowSettings.GenerateCondition(5292)) != WindowSettings.GenerateCondition(5296))
                    this.UsageStore.CleanView = value;
            }
        }

        public short FilterRemaining
        {
            get
            {
                // FilterLimit minus FilterUsed, clamped from below like the other Remaining
                // values.
                short remaining = (short)(FilterLimit - FilterUsed);
                if (remaining < WindowSettings.GenerateCondition(5300))
                    remaining = (short)WindowSettings.GenerateCondition(5304);
                return remaining;
            }
        }

        public bool HasFilterLimit
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5308)) == WindowSettings.GenerateCondition(5312) ? 1 : 0) == WindowSettings.GenerateCondition(5316);
            }
        }
        #endregion


        #region -- Option Flags --

        /// <summary>
        /// Each option is a single bit in limitFlags with no field of its own: true ORs in one
        /// mask, false ANDs with another, and the getter uses the same double comparison as the
        /// Has* properties.
        /// </summary>
        public bool FirstOption
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5320)) == WindowSettings.GenerateCondition(5324) ? 1 : 0) == WindowSettings.GenerateCondition(5328);
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                if (value)
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5332));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5336));
            }
        }

        /// <summary>
        /// Same pattern as FirstOption with its own masks, so each option changes only its own bit.
        /// </summary>
        public bool SecondOption
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5340)) == WindowSettings.GenerateCondition(5344) ? 1 : 0) == WindowSettings.GenerateCondition(5348);
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                if (value)
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5352));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5356));
            }
        }

        public bool ThirdOption
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5360)) == WindowSettings.GenerateCondition(5364) ? 1 : 0) == WindowSettings.GenerateCondition(5368);
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                if (value)
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5372));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5376));
            }
        }

        public bool FourthOption
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5380)) == WindowSettings.GenerateCondition(5384) ? 1 : 0) == WindowSettings.GenerateCondition(5388);
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                if (value)
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5392));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5396));
            }
        }

        public bool FifthOption
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5400)) == WindowSettings.GenerateCondition(5404) ? 1 : 0) == WindowSettings.GenerateCondition(5408);
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                if (value)
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5412));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5416));
            }
        }

        public bool SixthOption
        {
            get
            {
                EnsureValid();
                return (((int)limitFlags & WindowSettings.GenerateCondition(5420)) == WindowSettings.GenerateCondition(5424) ? 1 : 0) == WindowSettings.GenerateCondition(5428);
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                if (value)
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5432));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5436));
            }
        }
        #endregion


        #region -- Data And Dates --

        /// <summary>
        /// The setter throws before storing when the data's size from BuilderSerializer exceeds the
        /// bound; null skips that check and is passed on to ContextEditor.EnableStream.
        /// </summary>
        internal byte[] CustomData
        {
            get
            {
                EnsureValid();
                return customData;
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                if (value != null && (int)BuilderSerializer.GenerateCondition(value) > WindowSettings.GenerateCondition(5464))
                    throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(7849));
                customData = ContextEditor.EnableStream(value);
                // The bit follows the stored result, not the value passed in, so it reflects
                // whatever ContextEditor.EnableStream returned.
                if (!ContextEditor.GenerateCondition((Array)customData))
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5468));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5472));
            }
        }

        public bool HasCustomData
        {
            get
            {
                EnsureValid();
                // A null array gives a fixed result; otherwise the size must exceed a bound, so an
                // array whose size is at or below the bound reports no custom data.
                if (customData != null)
                    return (int)BuilderSerializer.GenerateCondition(customData) > WindowSettings.GenerateCondition(5476);
                return WindowSettings.GenerateCondition(5480) != 0;
            }
        }

        public SymbolHelper HelperKind
        {
            get
            {
                EnsureValid();
                return helperKind;
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                helperKind = value;
                // Any non-zero kind sets the bit and zero clears it.
                if ((int)helperKind != 0)
                    limitFlags = (SymbolEditor)((int)limitFlags | WindowSettings.GenerateCondition(5484));
                else
                    limitFlags = (SymbolEditor)((int)limitFlags & WindowSettings.GenerateCondition(5488));
            }
        }

        public bool IsHelperKindSet
        {
            get
            {
                EnsureValid();
                // Compares helperKind directly against one value rather than reading the
                // limitFlags bit that the setter maintains.
                return ((int)helperKind == WindowSettings.GenerateCondition(5492) ? 1 : 0) == WindowSettings.GenerateCondition(5496);
            }
        }

        /// <summary>
        /// Read-only here; StartDateValue is the only member in this class that assigns startDate
        /// after ResetLimits.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                EnsureValid();
                return startDate;
            }
        }

        public long StartDateValue
        {
            get
            {
                EnsureValid();
                // MinValue, the value ResetLimits assigns, maps to a fixed number; any other date
                // is converted by ConfigDesigner through a reference to the field.
                if (MenuItemCollection.GenerateCondition(startDate, DateTime.MinValue))
                    return WindowSettings.GenerateCondition(5500);
                return ConfigDesigner.GenerateCondition(ref startDate);
            }
            set
            {
                if (!allowEdit)
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                // Converts the number with ToolboxHelper; unlike the limit setters it changes no
                // bit in limitFlags.
                startDate = ToolboxHelper.GenerateCondition(value);
            }
        }

        /// <summary>
        /// Read-only here; ResetLimits sets it to MaxValue, and no setter in this class changes it.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                EnsureValid();
                return endDate;
            }
        }
        #endregion
    }
}
