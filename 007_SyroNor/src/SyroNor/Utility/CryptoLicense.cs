using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;


namespace SyroNor.Utility
{

	/// <summary>
	/// Holds, validates and persists a license code.
	/// </summary>
	[ComVisible(true)]
	[Guid("D5C6A29A-0399-46ad-880C-33F3A8A5B19F")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	internal partial class CryptoLicense
	{
		private const string SettingPropertyNotAllowedMessage = "Setting a license property is not allowed.";

		/// <summary>
		/// Length a code must have, once IsSerialCodeInternal has removed its separators, to count
		/// as a serial number rather than a full license code; LicenseCode rejects such codes and
		/// Activate requires them.
		/// </summary>
		internal const int SerialCodeLength = 31;

		/// <summary>
		/// Copied from the static _defaultCryptoFlags by the default constructor; the ValidationKey
		/// setter reads the static value through the Is... properties, not this field, when it
		/// decides how to transform the key bytes.
		/// </summary>
		internal CryptoFlags _cryptoFlags;

		/// <summary>
		/// The license code.
		/// </summary>
		internal string _licenseCode;

		/// <summary>
		/// The URL of the license service.
		/// </summary>
		internal string _licenseServiceUrl;

		/// <summary>
		/// The decoded validation key.
		/// </summary>
		internal byte[] _validationKeyBytes;

		/// <summary>
		/// Bit set saying which optional settings are present; each setter turns its bit on or off,
		/// Serialize writes only the fields whose bit is set, and ValidateLicense runs only the
		/// checks whose bit is set.
		/// </summary>
		internal LicenseFeatures _features;

		/// <summary>
		/// Cached result of EnsureParsed: Unknown until verification runs, then Valid or Invalid;
		/// any change of code, key or storage location, and ResetStatus, sets it back to Unknown.
		/// </summary>
		internal LicenseLoadState _loadState;

		/// <summary>
		/// The short limits below use short.MaxValue to mean no limit; DefaultSettings sets each of
		/// them to it, and their setters clear the matching feature bit for that value, zero or a
		/// negative number.
		/// </summary>
		internal short _numberOfLicenses;

		internal short _maxInstances;

		internal short _maxRunTime;

		internal short _maxCumulativeRunTime;

		internal short _maxActivations;

		internal short _maxUsageDays;

		internal short _maxExecutions;

		internal short _maxUniqueUsageDays;

		/// <summary>
		/// Feature bit array tested by IsValidFor(int): feature number n is bit (n-1) mod 8 of byte
		/// (n-1) / 8. Serialize writes its length in one byte, which is why the Features setter
		/// rejects more than 255 bytes.
		/// </summary>
		internal byte[] _featureBits;

		internal LicenseEditions _edition;

		internal DateTime _dateGenerated;

		/// <summary>
		/// DateTime.MaxValue means the license does not expire; the DateExpires setter sets the
		/// Expiration bit for any earlier date.
		/// </summary>
		internal DateTime _dateExpires;

		/// <summary>
		/// A zero lease clears the LeaseTime bit. A non-zero lease makes RefreshActivation save a
		/// floating license after activation, and lets ReleaseFloatingLicense release it only while
		/// ReleaseLicense runs.
		/// </summary>
		internal TimeSpan _leaseTime;

		internal string _userData;

		/// <summary>
		/// Machine code bound into the license; CheckMachineCode compares its Base64 form with the
		/// local code when the user data holds no list of machine codes.
		/// </summary>
		internal byte[] _machineCode;

		/// <summary>
		/// Raised once per licensed machine code in VerifyMachineCodes; a handler that sets both
		/// Handled and Verified accepts the machine without the plain text comparison.
		/// </summary>
		public event MachineCodeVerificationEventHandler MachineCodeVerification;

		/// <summary>
		/// Lets a handler supply the machine code; when it sets Handled, GetLocalMachineCode
		/// returns the handler's MachineCode as it is, skipping the machine name and the hashing.
		/// </summary>
		public event MachineCodeRequestEventHandler MachineCodeRequested;

		/// <summary>
		/// Raised from OnRunTimeElapsed after the RunTimeExceeded flag has been added to _status,
		/// so a handler reading the status sees the flag.
		/// </summary>
		public event EventHandler RunTimeExceeded;

		/// <summary>
		/// One-shot timer created by ValidateLicense with a due time of MaxRunTime minutes and a
		/// period of 0; RunTimeUsed measures from its StartTime.
		/// </summary>
		private LicenseTimer _runTimeTimer;

		/// <summary>
		/// Raised by OnCumulativeTimerTick once the tracked cumulative minutes reach
		/// MaxCumulativeRunTime.
		/// </summary>
		public event EventHandler CumulativeRunTimeExceeded;

		/// <summary>
		/// Repeating timer; each tick adds CumulativeTimerInterval minutes to the cumulative run
		/// time kept in the usage data.
		/// </summary>
		private LicenseTimer _cumulativeRunTimeTimer;

		/// <summary>
		/// Named semaphore shared by every process that uses the same license code; holding one
		/// count marks this process as a running instance, and Dispose gives the count back.
		/// </summary>
		private InstanceSemaphore _instanceSemaphore;

		/// <summary>
		/// Bit set of LicenseStatus flags. NotEvaluated means ValidateLicense has not run since the
		/// last reset; Valid is the starting value that failed checks add flags to.
		/// </summary>
		internal LicenseStatus _status;

		/// <summary>
		/// Created on first use by the Usage property and dropped whenever the code or status is
		/// reset, so the next access loads the data for the current code.
		/// </summary>
		private UsageTracker _usage;

		/// <summary>
		/// Created on first use by the Extension property and dropped on the same resets as _usage.
		/// </summary>
		private LicenseExtension _extension;

		/// <summary>
		/// Raised by OnPrepareRequest for each web request CallService builds, before its method,
		/// content type and body are set, so handlers can add headers, credentials or a proxy.
		/// </summary>
		public event PrepareRequestEventHandler PrepareRequest;

		/// <summary>
		/// Payload bytes that GenerateDeactivationCode hashes together with the validation key
		/// bytes and appends to the deactivation code.
		/// </summary>
		private byte[] _rawData;

		/// <summary>
		/// When the PresetCode bit is set, GenerateLicenseCode returns this text instead of
		/// encoding the settings.
		/// </summary>
		internal string _presetCode;

		/// <summary>
		/// Assembly name the caller must match when the TargetAssembly bit is set; _assemblyMatch
		/// holds which parts of it are compared.
		/// </summary>
		internal AssemblyName _targetAssemblyName;

		/// <summary>
		/// Assembly whose name VerifyAssembly checks and whose resources LoadLicense reads; found
		/// from the call stack by InitializeAssemblyReference unless the Assembly property sets it.
		/// </summary>
		internal Assembly _assembly;

		/// <summary>
		/// Registry key name for the deactivation marker, derived from the license code; cleared
		/// whenever the code or status is reset so EnsureMarkerName derives it again.
		/// </summary>
		internal string _markerName;

		/// <summary>
		/// A handler that sets Handled supplies the usage bytes and the registry is not read; the
		/// saving event and both extension data events below follow the same pattern.
		/// </summary>
		public event UsageDataEventHandler UsageDataLoading;

		public event UsageDataEventHandler UsageDataSaving;

		public event ExtensionDataEventHandler ExtensionDataLoading;

		public event ExtensionDataEventHandler ExtensionDataSaving;

		/// <summary>
		/// Host name patterns separated by '#', each turned into a regular expression by
		/// CheckDomain.
		/// </summary>
		internal string _domains;

		/// <summary>
		/// Written by Serialize with a two-byte length prefix when the AdditionalInfo option is
		/// set; there is no setter, so it is read only through AdditionalInfo.
		/// </summary>
		internal string _additionalInfo;

		/// <summary>
		/// Raised on the heartbeat thread, not on the thread that read Status, each time a
		/// heartbeat fails or its result changes.
		/// </summary>
		public event HeartbeatEventHandler HeartbeatCompleted;

		/// <summary>
		/// Set by StopHeartbeat to end the worker's wait early; null while no heartbeat thread
		/// runs.
		/// </summary>
		private ManualResetEvent _heartbeatStopEvent;

		private Thread _heartbeatThread;

		/// <summary>
		/// Result of the activation check made just before the heartbeat thread started; the worker
		/// compares its first results with it.
		/// </summary>
		private HeartbeatResult _heartbeatInitialResult;

		/// <summary>
		/// Date at which the end-date watcher resets the status and raises EndDateReached;
		/// DateTime.MaxValue means there is none.
		/// </summary>
		private DateTime _endDate;

		public event EventHandler EndDateReached;

		/// <summary>
		/// Set by StopEndDateWatcher to end the watcher's wait early; null while no watcher thread
		/// runs.
		/// </summary>
		private ManualResetEvent _endDateStopEvent;

		private Thread _endDateThread;

		/// <summary>
		/// Machine code the license was activated on, compared byte by byte by IsActivatedMachine;
		/// Serialize writes it only when the ActivatedMachineCode option is set.
		/// </summary>
		internal byte[] _activatedMachineCode;



		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="validationKey"></param>
		public CryptoLicense(string validationKey)
			: this()
		{
			// The key setter decodes the key and tries to parse; with no code assigned yet
			// VerifyLicense fails, an error is stored and DefaultSettings runs.
			ValidationKey = validationKey;
		}



		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="licenseCode"></param>
		/// <param name="validationKey"></param>
		public CryptoLicense(string licenseCode, string validationKey)
			: this(validationKey)
		{
			// The chained constructor sets the key first so the code can be verified the moment it
			// is assigned; a serial number here throws from the LicenseCode setter.
			LicenseCode = licenseCode;
		}



		/// <summary>
		/// An empty location leaves the path property empty, so for a file, registry or isolated
		/// storage location the getter falls back to its default derived from the executable or the
		/// key.
		/// </summary>
		public CryptoLicense(PersistenceLocations storageLocation, string validationKey)
			: this(storageLocation, string.Empty, validationKey)
		{
		}



		public CryptoLicense(PersistenceLocations storageLocation, string location, string validationKey)
			: this()
		{
			// Only the path property of the chosen location is assigned; the others keep their
			// empty defaults.
			StorageLocation = storageLocation;
			if (storageLocation == PersistenceLocations.File)
			{
				FileName = location;
			}
			if (storageLocation == PersistenceLocations.Registry)
			{
				RegistryPath = location;
			}
			if (storageLocation == PersistenceLocations.Resource)
			{
				ResourceName = location;
			}
			if (storageLocation == PersistenceLocations.IsolatedStorage)
			{
				IsolatedStorageKey = location;
			}
			// The key is set last; its setter resets status and load state and applies the new
			// key.
			ValidationKey = validationKey;
		}



		/// <summary>
		/// These initializers run before any constructor body, so the DefaultSettings call in the
		/// default constructor already sees _editable as false and resets every setting.
		/// </summary>
		internal byte[] _signature = null;
		internal LicenseKind _licenseKind = LicenseKind.None;
		internal LicenseOptions _options = LicenseOptions.None;
		/// <summary>
		/// When false every setting setter throws; when true DefaultSettings returns at once, so
		/// settings edited by hand survive a failed parse.
		/// </summary>
		internal bool _editable = false;
		/// <summary>
		/// When true, GetLocalMachineCode hashes the machine name bytes instead of returning them
		/// raw.
		/// </summary>
		private bool _hashMachineCode = true;
		/// <summary>
		/// When true, the tick count taken at type initialization is appended before hashing, so a
		/// second process started later gets a different machine code.
		/// </summary>
		private bool _uniquePerProcess = false;
		/// <summary>
		/// Maps a LicenseStatus flag to the exception that caused it; LicenseStatus.NotEvaluated is
		/// also used as the key for load, save and service errors that belong to no check.
		/// </summary>
		internal Hashtable _exceptions = new Hashtable();
		internal string _userName = null;
		internal string _company = null;
		/// <summary>
		/// Set around TransferState in RefreshActivation so the Dispose inside CopySettings does
		/// not release the floating license this instance is taking over.
		/// </summary>
		private bool _transferring = false;
		/// <summary>
		/// Makes ReleaseFloatingLicense call the service for a heartbeat floating license that has
		/// no lease.
		/// </summary>
		private bool _alwaysReleaseFloating = false;
		/// <summary>
		/// Parts of the target assembly name that MatchesAssemblyName compares; Serialize rebuilds
		/// it from the target name each time it runs.
		/// </summary>
		internal AssemblyMatch _assemblyMatch = AssemblyMatch.All;
		/// <summary>
		/// The registry is the default store; an empty RegistryPath falls back to a path derived
		/// from the validation key.
		/// </summary>
		internal PersistenceLocations _storageLocation = PersistenceLocations.Registry;
		internal string _fileName = string.Empty;
		internal string _resourceName = string.Empty;
		internal string _registryPath = string.Empty;
		internal string _isolatedStorageKey = string.Empty;
		/// <summary>
		/// Base64 text of the key after trimming; the decoded bytes are kept separately in
		/// _validationKeyBytes.
		/// </summary>
		internal string _validationKey = string.Empty;
		internal bool _encryptionSet = false;
		/// <summary>
		/// Controls how EncryptMessage and DecryptMessage treat service fields: passed through,
		/// hashed and encrypted with the key bytes, or scrambled.
		/// </summary>
		internal MessageEncryption _encryption = MessageEncryption.Encrypted;
		/// <summary>
		/// Sent as plain text as the last field of every service request; the ServiceToken setter
		/// turns null into empty.
		/// </summary>
		internal string _serviceToken = string.Empty;
		/// <summary>
		/// Minutes between heartbeat checks; 0 means no heartbeat.
		/// </summary>
		internal int _heartbeatInterval = 0;
		/// <summary>
		/// True only while Revalidate runs; ValidateLicense then contacts the activation service
		/// even when an end date is still ahead.
		/// </summary>
		private bool _revalidating = false;
		/// <summary>
		/// True only while ReleaseLicense runs; it allows a leased floating license to be released
		/// at the service.
		/// </summary>
		private bool _releasing = false;



		/// <summary>
		/// Default constructor.
		/// </summary>
		public CryptoLicense()
		{
			// Takes the current process-wide flags into this instance.
			_cryptoFlags = _defaultCryptoFlags;
			_status = LicenseStatus.NotEvaluated;
			_loadState = LicenseLoadState.Unknown;
			// Sets every limit to short.MaxValue and the feature bits to design-time use, run-time
			// use and date generated, so an unparsed license reports no limits rather than zero.
			DefaultSettings();
			_licenseServiceUrl = string.Empty;
		}



		/// <summary>
		/// Process-wide choice of how a decoded validation key is transformed; the three properties
		/// below compare against it at each ValidationKey assignment.
		/// </summary>
		internal static CryptoFlags _defaultCryptoFlags = CryptoFlags.ExtendedBase64;

		/// <summary>
		/// Tick count taken when the type is initialized; appended to the machine name when
		/// UniquePerProcess is set.
		/// </summary>
		private static int _startTicks = Environment.TickCount;

		private static byte[] _keyBytes = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };

		/// <summary>
		/// Minutes per cumulative run-time tick; the timer due time and period are both this value
		/// times 60,000 ms, so 1 gives 60,000 ms.
		/// </summary>
		internal static int CumulativeTimerInterval = 1;



		#region Shared Support Methods

		/// <summary>
		/// Returns true if the validation key is used as it is.
		/// </summary>
		internal static bool IsExtendedBase64
		{
			// Exact equality, so a flag combination matches none of the three properties and the
			// ValidationKey setter then uses the key bytes unchanged.
			get
			{
				return _defaultCryptoFlags == CryptoFlags.ExtendedBase64;
			}
		}



		/// <summary>
		/// Returns true if the validation key is xored.
		/// </summary>
		internal static bool IsDefaultCryptoFlags
		{
			get
			{
				return _defaultCryptoFlags == CryptoFlags.Default;
			}
		}



		/// <summary>
		/// Returns true if the validation key is reversed.
		/// </summary>
		internal static bool IsReverseCryptoFlags
		{
			get
			{
				return _defaultCryptoFlags == CryptoFlags.Reverse;
			}
		}



		/// <summary>
		/// Resets the license settings to their defaults.
		/// </summary>
		internal void DefaultSettings()
		{
			// A license being edited keeps its settings, so a failed parse after a key or code
			// change does not wipe them.
			if (_editable)
			{
				return;
			}

			_edition = LicenseEditions.None;
			_featureBits = null;
			_dateGenerated = DateTime.MinValue;
			_dateExpires = DateTime.MaxValue;
			_endDate = DateTime.MaxValue;
			// Clears the bound and the activated machine code in one assignment.
			_machineCode = _activatedMachineCode = null;
			_userData = string.Empty;
			_maxActivations = short.MaxValue;
			_maxUsageDays = short.MaxValue;
			_maxExecutions = short.MaxValue;
			_maxUniqueUsageDays = short.MaxValue;
			_maxInstances = short.MaxValue;
			_maxRunTime = short.MaxValue;
			_maxCumulativeRunTime = short.MaxValue;
			_numberOfLicenses = short.MaxValue;
			// No limit bits are set, so every limit check in ValidateLicense is skipped until a
			// parsed code says otherwise.
			_features = LicenseFeatures.DesignTimeUsage | LicenseFeatures.RuntimeUsage | LicenseFeatures.DateGenerated;
			_licenseKind = LicenseKind.None;
			_options = LicenseOptions.None;
			_signature = null;
			_domains = null;
			_additionalInfo = null;
			_leaseTime = default(TimeSpan);
			_heartbeatInterval = 0;
			_targetAssemblyName = null;
		}

		#endregion



		/// <summary>
		/// The license code.
		/// </summary>
		public string LicenseCode
		{
			get
			{
				return _licenseCode;
			}
			set
			{
				// Serial numbers must go through Activate, which exchanges them at the service for
				// a full code; assigning one here throws.
				if (IsSerialCode(value))
				{
					throw new Exception(StringResources.Get(9813));
				}
				// The normalized form is stored, and it is this form that marker names, usage keys
				// and instance semaphore names are later derived from.
				_licenseCode = LicenseUtil.NormalizeLicenseCode(value);
				_markerName = null;
				_status = LicenseStatus.NotEvaluated;
				_loadState = LicenseLoadState.Unknown;
				_usage = null;
				_extension = null;
				// Stops timers and threads and gives back the instance slot tied to the previous
				// code before the new one is parsed; Dispose does nothing while the status is
				// still NotEvaluated.
				Dispose();
				_exceptions.Clear();
				// A code that fails verification leaves defaults instead of partly parsed values;
				// the reason is kept under InvalidLicense.
				if (!EnsureParsed())
				{
					DefaultSettings();
				}
			}
		}



		/// <summary>
		/// Clears the evaluated status so the license is checked again.
		/// </summary>
		public void ResetStatus()
		{
			// Unlike the LicenseCode setter this keeps the settings in memory, but _loadState
			// returns to Unknown so the next getter verifies the code again.
			Dispose();
			_markerName = null;
			_status = LicenseStatus.NotEvaluated;
			_loadState = LicenseLoadState.Unknown;
			_usage = null;
			_extension = null;
			_exceptions.Clear();
		}



		public string LicenseServiceUrl
		{
			get
			{
				return _licenseServiceUrl;
			}
			set
			{
				_licenseServiceUrl = value;
			}
		}



		/// <summary>
		/// Verification runs only once per load state; later calls return the cached result.
		/// </summary>
		public bool IsLicenseLoaded()
		{
			return EnsureParsed();
		}



		/// <summary>
		/// Runs VerifyLicense only while _loadState is Unknown and caches Valid or Invalid, so the
		/// many getters that call it verify the code at most once per load.
		/// </summary>
		internal bool EnsureParsed()
		{
			if (_loadState == LicenseLoadState.Unknown)
			{
				try
				{
					string error = null;
					_loadState = VerifyLicense(ref error) ? LicenseLoadState.Valid : LicenseLoadState.Invalid;
					if (error != null)
					{
						// Only a non-empty message is recorded; a successful verification leaves
						// error null.
						if (error.Length != 0)
						{
							_exceptions[LicenseStatus.InvalidLicense] = new Exception(error);
						}
					}
				}
				catch (Exception ex)
				{
					// A thrown exception counts as an invalid code and replaces any message stored
					// above.
					_loadState = LicenseLoadState.Invalid;
					_exceptions[LicenseStatus.InvalidLicense] = ex;
				}
			}
			return _loadState == LicenseLoadState.Valid;
		}



		public short NumberOfLicenses
		{
			get
			{
				// Reading a limit parses the code on demand, so it reports the decoded value even
				// before Status was read.
				EnsureParsed();
				return _numberOfLicenses;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_numberOfLicenses = value;
				// Zero, negatives and short.MaxValue mean no limit and clear the bit so Serialize
				// leaves the field out; for example 5 sets the bit and 0 clears it.
				if (_numberOfLicenses <= 0 || _numberOfLicenses >= short.MaxValue)
				{
					_features &= ~LicenseFeatures.NumberOfLicenses;
					return;
				}
				_features |= LicenseFeatures.NumberOfLicenses;
			}
		}



		public bool HasNumberOfLicenses
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.NumberOfLicenses) != 0;
			}
		}



		public short MaxInstances
		{
			get
			{
				EnsureParsed();
				return _maxInstances;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_maxInstances = value;
				if (_maxInstances <= 0 || _maxInstances >= short.MaxValue)
				{
					_features &= ~LicenseFeatures.MaxInstances;
					return;
				}
				_features |= LicenseFeatures.MaxInstances;
			}
		}



		public bool HasMaxInstances
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.MaxInstances) != 0;
			}
		}



		/// <summary>
		/// Counts running instances by briefly borrowing one count of the shared named semaphore; a
		/// temporary semaphore is opened only when this instance holds none.
		/// </summary>
		public short InstancesInUse
		{
			get
			{
				bool created = false;
				try
				{
					EnsureParsed();
					// Without an instance limit nothing is counted.
					if ((_features & LicenseFeatures.MaxInstances) == 0)
					{
						return 0;
					}
					if (_instanceSemaphore == null)
					{
						// The name joins a string resource with the license code, so every process
						// using the same code shares one count of size MaxInstances.
						_instanceSemaphore = new InstanceSemaphore(_maxInstances, _maxInstances, string.Concat(StringResources.Get(10086), _licenseCode));
						created = true;
					}
					// A zero timeout takes a slot only if one is free; no free slot means every
					// slot is in use.
					if (_instanceSemaphore.WaitOne(0, true))
					{
						// Release returns the count before releasing, so adding one gives the free
						// slots including the one just borrowed; with MaxInstances 5 and two
						// instances running, Release returns 2, available is 3 and 5 - 3 = 2 are
						// in use.
						int available = _instanceSemaphore.Release(1) + 1;
						return (short)(MaxInstances - available);
					}
					return MaxInstances;
				}
				catch
				{
					// Any failure is reported as every slot being used, which makes
					// RemainingInstances zero.
					return MaxInstances;
				}
				finally
				{
					try
					{
						// Only a semaphore opened by this getter is closed; one held since
						// ValidateLicense stays open so the process keeps its slot.
						if (created && _instanceSemaphore != null)
						{
							_instanceSemaphore.Close();
							_instanceSemaphore = null;
						}
					}
					catch
					{
					}
				}
			}
		}



		public short RemainingInstances
		{
			get
			{
				// Clamped so a count above the limit gives zero instead of a negative number.
				short remaining = (short)(MaxInstances - InstancesInUse);
				if (remaining < 0)
				{
					remaining = 0;
				}
				return remaining;
			}
		}



		public short MaxRunTime
		{
			get
			{
				EnsureParsed();
				return _maxRunTime;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_maxRunTime = value;
				if (_maxRunTime <= 0 || _maxRunTime >= short.MaxValue)
				{
					_features &= ~LicenseFeatures.MaxRunTime;
					return;
				}
				_features |= LicenseFeatures.MaxRunTime;
			}
		}



		public bool HasMaxRunTime
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.MaxRunTime) != 0;
			}
		}



		public short RunTimeUsed
		{
			get
			{
				EnsureParsed();
				// Once the timer has fired, the whole allowance is reported as used.
				if ((_status & LicenseStatus.RunTimeExceeded) != 0)
				{
					return MaxRunTime;
				}
				// No timer means the run-time check was not started, so nothing is counted.
				if (_runTimeTimer == null)
				{
					return 0;
				}
				if ((_features & LicenseFeatures.MaxRunTime) != 0)
				{
					// Whole minutes since the timer started, truncated; a start 90 seconds ago
					// gives 1.
					return (short)(DateTime.Now - _runTimeTimer.StartTime).TotalMinutes;
				}
				return 0;
			}
		}



		public short RunTimeRemaining
		{
			get
			{
				// Clamped at zero in the same way as the other remaining counts.
				short remaining = (short)(MaxRunTime - RunTimeUsed);
				if (remaining < 0)
				{
					remaining = 0;
				}
				return remaining;
			}
		}



		public short MaxCumulativeRunTime
		{
			get
			{
				EnsureParsed();
				return _maxCumulativeRunTime;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_maxCumulativeRunTime = value;
				if (_maxCumulativeRunTime <= 0 || _maxCumulativeRunTime >= short.MaxValue)
				{
					_features &= ~LicenseFeatures.MaxCumulativeRunTime;
					return;
				}
				_features |= LicenseFeatures.MaxCumulativeRunTime;
			}
		}



		public short CumulativeRunTimeUsed
		{
			get
			{
				EnsureParsed();
				// Usage counters exist only when the license tracks usage; otherwise 0 is reported
				// and the setter ignores the value.
				if ((_features & LicenseFeatures.UsageTracking) != 0)
				{
					return (short)Usage.CumulativeRunTime;
				}
				return 0;
			}
			set
			{
				EnsureParsed();
				if ((_features & LicenseFeatures.UsageTracking) != 0)
				{
					Usage.CumulativeRunTime = value;
				}
			}
		}



		public short CumulativeRunTimeRemaining
		{
			get
			{
				// For example a limit of 60 with 75 minutes used gives -15, clamped to 0.
				short remaining = (short)(MaxCumulativeRunTime - CumulativeRunTimeUsed);
				if (remaining < 0)
				{
					remaining = 0;
				}
				return remaining;
			}
		}



		public bool HasMaxCumulativeRunTime
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.MaxCumulativeRunTime) != 0;
			}
		}



		public short MaxActivations
		{
			get
			{
				EnsureParsed();
				return _maxActivations;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_maxActivations = value;
				// This and the following usage limits compare with == short.MaxValue; for a short
				// that accepts the same values as >= in the setters above.
				if (_maxActivations <= 0 || _maxActivations == short.MaxValue)
				{
					_features &= ~LicenseFeatures.MaxActivations;
					return;
				}
				_features |= LicenseFeatures.MaxActivations;
			}
		}



		public bool HasMaxActivations
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.MaxActivations) != 0;
			}
		}



		public short MaxUsageDays
		{
			get
			{
				EnsureParsed();
				return _maxUsageDays;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_maxUsageDays = value;
				if (_maxUsageDays <= 0 || _maxUsageDays == short.MaxValue)
				{
					_features &= ~LicenseFeatures.MaxUsageDays;
					return;
				}
				_features |= LicenseFeatures.MaxUsageDays;
			}
		}



		public short UsageDaysUsed
		{
			get
			{
				EnsureParsed();
				if ((_features & LicenseFeatures.UsageTracking) != 0)
				{
					return (short)Usage.UsageDays;
				}
				return 0;
			}
			set
			{
				EnsureParsed();
				if ((_features & LicenseFeatures.UsageTracking) != 0)
				{
					Usage.UsageDays = value;
				}
			}
		}



		public short UsageDaysRemaining
		{
			get
			{
				short remaining = (short)(MaxUsageDays - UsageDaysUsed);
				if (remaining < 0)
				{
					remaining = 0;
				}
				return remaining;
			}
		}



		public bool HasMaxUsageDays
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.MaxUsageDays) != 0;
			}
		}



		public short MaxExecutions
		{
			get
			{
				EnsureParsed();
				return _maxExecutions;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_maxExecutions = value;
				if (_maxExecutions <= 0 || _maxExecutions == short.MaxValue)
				{
					_features &= ~LicenseFeatures.MaxExecutions;
					return;
				}
				_features |= LicenseFeatures.MaxExecutions;
			}
		}



		public short ExecutionsUsed
		{
			get
			{
				EnsureParsed();
				if ((_features & LicenseFeatures.UsageTracking) != 0)
				{
					return (short)Usage.Executions;
				}
				return 0;
			}
			set
			{
				EnsureParsed();
				if ((_features & LicenseFeatures.UsageTracking) != 0)
				{
					Usage.Executions = value;
				}
			}
		}



		public short ExecutionsRemaining
		{
			get
			{
				short remaining = (short)(MaxExecutions - ExecutionsUsed);
				if (remaining < 0)
				{
					remaining = 0;
				}
				return remaining;
			}
		}



		public bool HasMaxExecutions
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.MaxExecutions) != 0;
			}
		}



		public short MaxUniqueUsageDays
		{
			get
			{
				EnsureParsed();
				return _maxUniqueUsageDays;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_maxUniqueUsageDays = value;
				if (_maxUniqueUsageDays <= 0 || _maxUniqueUsageDays == short.MaxValue)
				{
					_features &= ~LicenseFeatures.MaxUniqueUsageDays;
					return;
				}
				_features |= LicenseFeatures.MaxUniqueUsageDays;
			}
		}



		public short UniqueUsageDaysUsed
		{
			get
			{
				EnsureParsed();
				if ((_features & LicenseFeatures.UsageTracking) != 0)
				{
					return (short)Usage.UniqueUsageDays;
				}
				return 0;
			}
			set
			{
				EnsureParsed();
				if ((_features & LicenseFeatures.UsageTracking) != 0)
				{
					Usage.UniqueUsageDays = value;
				}
			}
		}



		public short UniqueUsageDaysRemaining
		{
			get
			{
				short remaining = (short)(MaxUniqueUsageDays - UniqueUsageDaysUsed);
				if (remaining < 0)
				{
					remaining = 0;
				}
				return remaining;
			}
		}



		public bool HasMaxUniqueUsageDays
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.MaxUniqueUsageDays) != 0;
			}
		}



		/// <summary>
		/// Checked by ValidateLicense against LicenseManager.UsageMode when the license carries
		/// usage modes.
		/// </summary>
		public bool AllowDesignTimeUsage
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.DesignTimeUsage) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value)
				{
					_features |= LicenseFeatures.DesignTimeUsage;
					return;
				}
				_features &= ~LicenseFeatures.DesignTimeUsage;
			}
		}



		public bool AllowRuntimeUsage
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.RuntimeUsage) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value)
				{
					_features |= LicenseFeatures.RuntimeUsage;
					return;
				}
				_features &= ~LicenseFeatures.RuntimeUsage;
			}
		}



		/// <summary>
		/// Floating licenses are handed back to the service when the license is disposed, subject
		/// to the lease and heartbeat rules in ReleaseFloatingLicense.
		/// </summary>
		public bool IsFloatingLicense
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.FloatingLicense) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value)
				{
					_features |= LicenseFeatures.FloatingLicense;
					return;
				}
				_features &= ~LicenseFeatures.FloatingLicense;
			}
		}



		/// <summary>
		/// When set, ValidateLicense asks the service about the code and flags ServerCheckFailed
		/// unless the answer is true.
		/// </summary>
		public bool EnableServerCheck
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.ServerCheck) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value)
				{
					_features |= LicenseFeatures.ServerCheck;
					return;
				}
				_features &= ~LicenseFeatures.ServerCheck;
			}
		}



		/// <summary>
		/// When set, ValidateLicense flags EvaluationTampered if the usage tracker reports
		/// tampering.
		/// </summary>
		public bool DetectEvaluationTampering
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.TamperDetection) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value)
				{
					_features |= LicenseFeatures.TamperDetection;
					return;
				}
				_features &= ~LicenseFeatures.TamperDetection;
			}
		}



		/// <summary>
		/// When set, ValidateLicense asks EnvironmentDetector and flags EnvironmentNotAllowed for a
		/// restricted environment or any error.
		/// </summary>
		public bool EnableEnvironmentCheck
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.EnvironmentCheck) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value)
				{
					_features |= LicenseFeatures.EnvironmentCheck;
					return;
				}
				_features &= ~LicenseFeatures.EnvironmentCheck;
			}
		}



		/// <summary>
		/// Returns false with a message when the code or key is missing; otherwise
		/// LicenseCrypto.Verify, given this instance and the key bytes, decides, and its result
		/// becomes the load state.
		/// </summary>
		internal bool VerifyLicense(ref string error)
		{
			if (LicenseUtil.IsNullOrEmpty(_licenseCode))
			{
				error = StringResources.Get(10101);
				return false;
			}
			// Both the Base64 text and the decoded bytes are required; the bytes are null after a
			// key that failed to decode.
			if (LicenseUtil.IsNullOrEmpty(_validationKey) || LicenseUtil.IsNullOrEmpty(_validationKeyBytes))
			{
				error = StringResources.Get(10397);
				return false;
			}
			return LicenseCrypto.Verify(this, _validationKeyBytes);
		}



		#region IDispose methods

		/// <summary>
		/// Manual disposal method.
		/// </summary>
		public void Dispose()
		{
			// Called from every reset path (code, key and storage location changes, ResetStatus)
			// as well as by user code, so repeated calls must be harmless.
			Dispose(true);
			GC.SuppressFinalize(this);
		}



		/// <summary>
		/// Stops the timers and threads and releases the instance slot.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					// Timers, threads and the slot are started only by ValidateLicense, so a
					// license whose status is NotEvaluated has nothing to stop.
					if (_status != LicenseStatus.NotEvaluated)
					{
						// The held slot is released before the handle is closed, so another
						// process can start at once.
						CloseInstanceSemaphore(true);
						StopRunTimeTimer();
						StopCumulativeRunTimeTimer();
						StopHeartbeat();
						// Waits for the watcher thread to finish; the watcher itself stops with
						// wait false, so it never joins its own thread.
						StopEndDateWatcher(true);
						// Runs last, after the heartbeat thread has stopped.
						ReleaseFloatingLicense();
					}
				}
			}
			catch (Exception ex)
			{
				// Shutdown errors are stored under Deactivated instead of escaping from a reset.
				_exceptions[LicenseStatus.Deactivated] = ex;
			}
		}

		#endregion



		internal byte[] Features
		{
			get
			{
				EnsureParsed();
				return _featureBits;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				// The array must fit the single length byte Serialize writes before it.
				if (value != null && value.Length > 255)
				{
					throw new Exception(StringResources.Get(10609));
				}
				// Normalize runs before the emptiness test; an empty result clears the bit so
				// Serialize leaves the field out.
				_featureBits = LicenseUtil.Normalize(value);
				if (!LicenseUtil.IsNullOrEmpty(_featureBits))
				{
					_features |= LicenseFeatures.Features;
					return;
				}
				_features &= ~LicenseFeatures.Features;
			}
		}



		public bool HasFeatures
		{
			get
			{
				EnsureParsed();
				// Tests the array itself, not the Features bit.
				return _featureBits != null && _featureBits.Length > 0;
			}
		}



		public LicenseEditions Edition
		{
			get
			{
				EnsureParsed();
				return _edition;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_edition = value;
				if (_edition != LicenseEditions.None)
				{
					_features |= LicenseFeatures.Edition;
					return;
				}
				_features &= ~LicenseFeatures.Edition;
			}
		}



		public bool HasEdition
		{
			get
			{
				EnsureParsed();
				return _edition != LicenseEditions.None;
			}
		}



		public DateTime DateGenerated
		{
			get
			{
				EnsureParsed();
				return _dateGenerated;
			}
		}



		public long DateGeneratedFileTime
		{
			get
			{
				EnsureParsed();
				// MinValue means no date was recorded; 0 is returned instead because ToFileTime
				// throws for dates before 1601.
				if (_dateGenerated == DateTime.MinValue)
				{
					return 0L;
				}
				return _dateGenerated.ToFileTime();
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				// The value is a Windows file time converted to local time, the same form
				// Serialize writes with ToFileTime.
				_dateGenerated = DateTime.FromFileTime(value);
			}
		}



		public DateTime DateExpires
		{
			get
			{
				EnsureParsed();
				return _dateExpires;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_dateExpires = value;
				// Any date below MaxValue counts as an expiry.
				if (_dateExpires < DateTime.MaxValue)
				{
					_features |= LicenseFeatures.Expiration;
					return;
				}
				_features &= ~LicenseFeatures.Expiration;
			}
		}



		public TimeSpan LeaseTime
		{
			get
			{
				EnsureParsed();
				return _leaseTime;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_leaseTime = value;
				if (_leaseTime.Ticks == 0L)
				{
					_features &= ~LicenseFeatures.LeaseTime;
					return;
				}
				_features |= LicenseFeatures.LeaseTime;
			}
		}



		public bool HasLeaseTime
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.LeaseTime) != 0;
			}
		}



		public DateTime FirstUseDate
		{
			get
			{
				EnsureParsed();
				if ((_features & LicenseFeatures.UsageTracking) != 0)
				{
					// Comes from the usage data; without usage tracking MinValue is returned.
					return Usage.FirstUseDate;
				}
				return DateTime.MinValue;
			}
		}



		public bool HasExpiration
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.Expiration) != 0;
			}
		}



		public string UserData
		{
			get
			{
				EnsureParsed();
				return _userData;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value != null)
				{
					// The limit matches the largest value of the unsigned 16-bit length prefix
					// Serialize writes before the text.
					if (value.Length > 65535)
					{
						throw new ArgumentException(StringResources.Get(10714));
					}
				}
				_userData = value;
				if (_userData != null)
				{
					if (_userData.Length > 0)
					{
						_features |= LicenseFeatures.UserData;
						return;
					}
				}
				_features &= ~LicenseFeatures.UserData;
			}
		}



		public bool HasUserData
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.UserData) != 0;
			}
		}



		public byte[] MachineCode
		{
			get
			{
				EnsureParsed();
				return _machineCode;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				// Null or empty removes the binding and clears the bit, so no machine check runs.
				if (value == null || value.Length == 0)
				{
					_machineCode = null;
					_features &= ~LicenseFeatures.MachineCode;
					return;
				}
				_machineCode = value;
				_features |= LicenseFeatures.MachineCode;
			}
		}



		public string MachineCodeString
		{
			get
			{
				EnsureParsed();
				if (HasMachineCode)
				{
					return Convert.ToBase64String(_machineCode);
				}
				return string.Empty;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				// Null or empty text is ignored rather than clearing the code, unlike the
				// MachineCode setter.
				if (value == null || value.Length == 0)
				{
					return;
				}
				byte[] code = Convert.FromBase64String(value);
				MachineCode = code;
			}
		}



		public bool HasMachineCode
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.MachineCode) != 0;
			}
		}



		/// <summary>
		/// Verifies the local machine code against the licensed machine codes.
		/// </summary>
		public virtual bool CheckMachineCode()
		{
			// A list of machine codes stored in the user data under a resource-named key takes
			// precedence; when that entry is missing the single bound code is checked. A mismatch
			// or decoding error is stored under MachineCodeMismatch and returns false.
			try
			{
				string currentCode = GetLocalMachineCodeAsString();
				string codes = GetUserDataValue(StringResources.Get(10809), StringResources.Get(1869));
				if (!LicenseUtil.IsNullOrEmpty(codes))
				{
					VerifyMachineCodes(codes, currentCode);
				}
				else
				{
					VerifyMachineCodes(MachineCodeString, currentCode);
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.MachineCodeMismatch] = ex;
				return false;
			}
			return true;
		}



		/// <summary>
		/// Accepts the machine when any entry of the ';'-separated list is approved by a
		/// MachineCodeVerification handler or equals the current Base64 code; otherwise throws.
		/// With "A;B" and current "B" the first entry fails and the second returns. An empty list
		/// is accepted.
		/// </summary>
		internal void VerifyMachineCodes(string codes, string currentCode)
		{
			if (LicenseUtil.IsNullOrEmpty(codes))
			{
				return;
			}
			byte[] current = Convert.FromBase64String(currentCode);
			string[] entries = codes.Split(new char[] { ';' });
			foreach (string entry in entries)
			{
				if (MachineCodeVerification != null)
				{
					// Each entry is decoded only for the handler; a malformed entry throws, which
					// CheckMachineCode reports as a mismatch.
					byte[] code = Convert.FromBase64String(entry);
					MachineCodeVerificationEventArgs args = new MachineCodeVerificationEventArgs(code, current);
					MachineCodeVerification(this, args);
					if (args.Handled && args.Verified)
					{
						return;
					}
				}
				// The fallback compares Base64 text.
				if (entry == currentCode)
				{
					return;
				}
			}
			throw new Exception(StringResources.Get(10844));
		}



		public bool HashMachineCode
		{
			get
			{
				return _hashMachineCode;
			}
			set
			{
				_hashMachineCode = value;
			}
		}



		public bool UniquePerProcess
		{
			get
			{
				return _uniquePerProcess;
			}
			set
			{
				_uniquePerProcess = value;
			}
		}



		/// <summary>
		/// Returns the machine code of this machine.
		/// </summary>
		public virtual byte[] GetLocalMachineCode()
		{
			// A handled MachineCodeRequested event takes precedence over the built-in code.
			if (MachineCodeRequested != null)
			{
				MachineCodeRequestEventArgs args = new MachineCodeRequestEventArgs();
				MachineCodeRequested(this, args);
				if (args.Handled)
				{
					return args.MachineCode;
				}
			}
			string machineName = string.Empty;
			try
			{
				// If the machine name cannot be read it stays empty and the code depends only on
				// the optional tick suffix.
				machineName = Environment.MachineName;
			}
			catch
			{
			}
			// UTF-8 of the machine name, plus the start tick count when codes must be unique per
			// process.
			byte[] code = Encoding.UTF8.GetBytes(machineName + (_uniquePerProcess ? _startTicks.ToString() : ""));
			if (_hashMachineCode)
			{
				// Hashed with the same LicenseCrypto.Hash call EncryptMessage uses for message
				// hashes.
				code = LicenseCrypto.Hash(code, 32771u);
			}
			return code;
		}



		public string GetLocalMachineCodeAsString()
		{
			string result = string.Empty;
			byte[] code = GetLocalMachineCode();
			// An empty code gives an empty string instead of the Base64 of no bytes.
			if (LicenseUtil.IsNullOrEmpty(code))
			{
				return result;
			}
			result = Convert.ToBase64String(code);
			return result;
		}



		/// <summary>
		/// Provided strictly so derived classes can override this.
		/// </summary>
		internal virtual bool CanStartHeartbeat()
		{
			return true;
		}



		/// <summary>
		/// Provided strictly so derived classes can override this.
		/// </summary>
		internal virtual bool CanStartEndDateWatcher()
		{
			return true;
		}



		/// <summary>
		/// Performs all checks and returns the resulting status.
		/// </summary>
		internal LicenseStatus ValidateLicense()
		{
			// Starts from Valid and ORs in one flag per failing check, so several problems are
			// reported together; an exception escaping any check replaces the whole set with
			// UnknownError in the catch below.
			try
			{
				_status = LicenseStatus.Valid;

				// An unparsable code stops here, before any timer, thread or semaphore is created.
				if (!EnsureParsed())
				{
					_status |= LicenseStatus.InvalidLicense;
					return _status;
				}

				if ((_options & LicenseOptions.ActivationPeriod) != 0)
				{
					// The code must be used within 30 days of generation; the exception lands in
					// the outer catch and turns the status into UnknownError.
					if (DateTime.Now > _dateGenerated.AddDays(30d))
					{
						throw new Exception(StringResources.Get(10927));
					}
				}

				if ((_features & LicenseFeatures.MaxActivations) != 0)
				{
					// Licenses with an activation limit and an end date still ahead only start the
					// end-date watcher and do not contact the service, unless this is a
					// revalidation.
					if (!_revalidating && CanStartEndDateWatcher() && HasEndDate && !IsPastEndDate())
					{
						_endDateStopEvent = new ManualResetEvent(false);
						_endDateThread = new Thread(new ThreadStart(EndDateWatcher));
						_endDateThread.Start();
					}
					else
					{
						// RefreshActivation sets ActivationCheckFailed first and on success
						// replaces the whole status with Valid.
						RefreshActivation();

						if ((_status & LicenseStatus.ActivationCheckFailed) == 0)
						{
							// The watcher starts only after a successful activation check.
							if (CanStartEndDateWatcher() && HasEndDate && !IsPastEndDate())
							{
								_endDateStopEvent = new ManualResetEvent(false);
								_endDateThread = new Thread(new ThreadStart(EndDateWatcher));
								_endDateThread.Start();
							}
						}

						// A heartbeat runs only when no end-date watcher was started, and only for
						// floating licenses with a non-zero interval.
						if (_endDateThread == null)
						{
							if (CanStartHeartbeat())
							{
								if (IsFloatingLicense && _heartbeatInterval > 0)
								{
									_heartbeatStopEvent = new ManualResetEvent(false);
									_heartbeatThread = new Thread(new ThreadStart(HeartbeatWorker));
									// The worker reports only changes and failures, so it needs
									// the result of the check just made as its starting point.
									_heartbeatInitialResult = (_status & LicenseStatus.ActivationCheckFailed) != 0
										? HeartbeatResult.Failed
										: HeartbeatResult.Succeeded;
									_heartbeatThread.Start();
								}
							}
						}
					}
				}

				// A marker left in the registry by Deactivate or DeactivateOffline marks the
				// license Deactivated.
				if (IsDeactivationMarkerPresent())
				{
					_status |= LicenseStatus.Deactivated;
				}

				if ((_features & LicenseFeatures.ServerCheck) != 0)
				{
					CheckWithServer();
				}

				if ((_features & LicenseFeatures.MachineCode) != 0)
				{
					if (!CheckMachineCode())
					{
						_status |= LicenseStatus.MachineCodeMismatch;
					}
				}

				if ((_features & LicenseFeatures.Expiration) != 0)
				{
					if (DateTime.Now > _dateExpires)
					{
						_status |= LicenseStatus.Expired;
					}
				}

				if ((_features & LicenseFeatures.UsageModes) != 0)
				{
					// The matching allow bit must be set for the current mode reported by
					// LicenseManager.
					if (LicenseManager.UsageMode == LicenseUsageMode.Designtime && (_features & LicenseFeatures.DesignTimeUsage) == 0)
					{
						_status |= LicenseStatus.UsageModeNotAllowed;
					}
					if (LicenseManager.UsageMode == LicenseUsageMode.Runtime && (_features & LicenseFeatures.RuntimeUsage) == 0)
					{
						_status |= LicenseStatus.UsageModeNotAllowed;
					}
				}

				try
				{
					// Usage is saved before the usage limits are compared; a save error is flagged
					// but the remaining checks still run.
					if ((_features & LicenseFeatures.UsageSaving) != 0)
					{
						Usage.Save();
					}
				}
				catch (Exception ex)
				{
					_exceptions[LicenseStatus.UsageDataError] = ex;
					_status |= LicenseStatus.UsageDataError;
				}

				if ((_features & LicenseFeatures.TamperDetection) != 0)
				{
					if (Usage.IsTampered)
					{
						_status |= LicenseStatus.EvaluationTampered;
					}
				}

				if ((_features & LicenseFeatures.MaxUsageDays) != 0)
				{
					// A limit is exceeded only above the maximum: with MaxUsageDays 10, day 10
					// passes and day 11 fails.
					if (Usage.UsageDays > _maxUsageDays)
					{
						_status |= LicenseStatus.UsageDaysExceeded;
					}
				}

				if ((_features & LicenseFeatures.MaxExecutions) != 0)
				{
					if (Usage.Executions > _maxExecutions)
					{
						_status |= LicenseStatus.ExecutionsExceeded;
					}
				}

				if ((_features & LicenseFeatures.MaxUniqueUsageDays) != 0)
				{
					if (Usage.UniqueUsageDays > _maxUniqueUsageDays)
					{
						_status |= LicenseStatus.UniqueUsageDaysExceeded;
					}
				}

				if ((_features & LicenseFeatures.MaxInstances) != 0)
				{
					try
					{
						// Takes one slot and keeps it until Dispose; when no slot is free the
						// handle is closed without releasing, since nothing was taken.
						_instanceSemaphore = new InstanceSemaphore(_maxInstances, _maxInstances, string.Concat(StringResources.Get(10086), _licenseCode));
						if (!_instanceSemaphore.WaitOne(0, true))
						{
							CloseInstanceSemaphore(false);
							_status |= LicenseStatus.InstancesExceeded;
						}
					}
					catch (Exception ex)
					{
						CloseInstanceSemaphore(false);
						_exceptions[LicenseStatus.InstancesExceeded] = ex;
						_status |= LicenseStatus.InstancesExceeded;
					}
				}

				if ((_features & LicenseFeatures.MaxRunTime) != 0)
				{
					try
					{
						// Minutes to milliseconds: 30 becomes 1,800,000, with a period of 0 so the
						// timer fires once.
						_runTimeTimer = new LicenseTimer((uint)(_maxRunTime * 1000 * 60), 0u, new EventHandler(OnRunTimeElapsed));
					}
					catch (Exception ex)
					{
						StopRunTimeTimer();
						_exceptions[LicenseStatus.RunTimeExceeded] = ex;
						_status |= LicenseStatus.RunTimeExceeded;
					}
				}

				if ((_features & LicenseFeatures.MaxCumulativeRunTime) != 0)
				{
					try
					{
						// Remaining cumulative minutes; a limit of 120 with 125 used gives -5 and
						// flags the license at once without starting the timer.
						int remaining = _maxCumulativeRunTime - Usage.CumulativeRunTime;
						if (remaining <= 0)
						{
							_status |= LicenseStatus.CumulativeRunTimeExceeded;
						}
						else
						{
							int dueTime = CumulativeTimerInterval;
							int period = CumulativeTimerInterval;
							// Due time and period both equal CumulativeTimerInterval minutes,
							// matching the minutes OnCumulativeTimerTick adds per tick.
							_cumulativeRunTimeTimer = new LicenseTimer((uint)(dueTime * 1000 * 60), (uint)(period * 1000 * 60), new EventHandler(OnCumulativeTimerTick));
						}
					}
					catch (Exception ex)
					{
						StopCumulativeRunTimeTimer();
						_exceptions[LicenseStatus.CumulativeRunTimeExceeded] = ex;
						_status |= LicenseStatus.CumulativeRunTimeExceeded;
					}
				}

				if ((_features & LicenseFeatures.TargetAssembly) != 0)
				{
					if (!VerifyAssembly())
					{
						_status |= LicenseStatus.AssemblyMismatch;
					}
				}

				if ((_features & LicenseFeatures.AdditionalCheck) != 0)
				{
					if (!PerformAdditionalCheck())
					{
						_status |= LicenseStatus.AdditionalCheckFailed;
					}
				}

				if ((_features & LicenseFeatures.ExtendedCheck) != 0)
				{
					if (!PerformExtendedCheck())
					{
						_status |= LicenseStatus.ExtendedCheckFailed;
					}
				}

				if ((_features & LicenseFeatures.EnvironmentCheck) != 0)
				{
					try
					{
						if (EnvironmentDetector.IsRestricted())
						{
							_status |= LicenseStatus.EnvironmentNotAllowed;
						}
					}
					catch (Exception ex)
					{
						_exceptions[LicenseStatus.EnvironmentNotAllowed] = ex;
						_status |= LicenseStatus.EnvironmentNotAllowed;
					}
				}

				if ((_features & LicenseFeatures.Domains) != 0)
				{
					if (!IsDomainValid())
					{
						_status |= LicenseStatus.DomainMismatch;
					}
				}

				if ((_features & LicenseFeatures.DateRollbackCheck) != 0)
				{
					// Flags a clock more than four hours earlier than the generation time; a code
					// generated at 12:00 fails if the local clock reads 07:59 that day.
					if (_dateGenerated.AddHours(-4d).ToFileTime() > DateTime.Now.ToFileTime())
					{
						_status |= LicenseStatus.DateRollbackDetected;
					}
				}

				if ((_features & LicenseFeatures.ServerTimeCheck) != 0)
				{
					if (!VerifyServerTime())
					{
						_status |= LicenseStatus.ServerTimeMismatch;
					}
				}

				if ((_options & LicenseOptions.DebuggerCheck) != 0)
				{
					// Only this check is controlled by _options rather than _features.
					if (IsDebuggerDetected())
					{
						_status |= LicenseStatus.DebuggerDetected;
					}
				}

				// Runs even when earlier checks added flags, as long as none of them threw.
				Usage.Update();
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.UnknownError] = ex;
				_status = LicenseStatus.UnknownError;
			}

			return _status;
		}



		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsDebuggerDetected()
		{
			// Any exception counts as a detected debugger.
			try
			{
				return CheckDebugger();
			}
			catch
			{
				return true;
			}
		}



		private bool CheckDebugger()
		{
			try
			{
				// Bit 0 of the value NativeMethods.GetFlags returns for 4096 is taken as the
				// result; an error is stored and also counts as detected.
				return (NativeMethods.GetFlags(4096) & 1) != 0;
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.DebuggerDetected] = ex;
				return true;
			}
		}



		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsDomainValid()
		{
			// Any exception counts as a domain mismatch.
			try
			{
				return CheckDomain();
			}
			catch
			{
				return false;
			}
		}



		private bool CheckDomain()
		{
			try
			{
				// Finds the host text through reflection: loads an assembly by partial name, reads
				// a static property, then two instance properties in turn; every name comes from
				// the string resources, so no compile-time reference to that assembly is needed.
				System.Reflection.Assembly webAssembly = System.Reflection.Assembly.LoadWithPartialName(StringResources.Get(11121));
				Type contextType = webAssembly.GetType(StringResources.Get(11142));
				PropertyInfo property = contextType.GetProperty(StringResources.Get(11187), BindingFlags.Static | BindingFlags.Public);
				object context = property.GetValue(null, null);
				property = context.GetType().GetProperty(StringResources.Get(11202), BindingFlags.Instance | BindingFlags.Public);
				object request = property.GetValue(context, null);
				property = request.GetType().GetProperty(StringResources.Get(11217), BindingFlags.Instance | BindingFlags.Public);
				object value = property.GetValue(request, null);
				string host = value.ToString();
				string[] patterns = _domains.Split(new char[] { '#' });
				foreach (string pattern in patterns)
				{
					// Each pattern gets a resource suffix appended and is turned from wildcard
					// form into a regular expression; the first one that matches accepts the host.
					string expression = LicenseUtil.WildcardToRegex(pattern + StringResources.Get(11224));
					Regex regex = new Regex(expression);
					if (regex.IsMatch(host))
					{
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.DomainMismatch] = ex;
				return false;
			}
			// No pattern matched.
			return false;
		}



		/// <summary>
		/// Returns true for assemblies that are skipped when looking for the calling assembly.
		/// </summary>
		private bool IsExcludedAssembly(string fullName)
		{
			// The full name is upper-cased before the suffix tests against the listed names.
			fullName = fullName.ToUpper();
			string[] names = new string[]
			{
				StringResources.Get(11227),
				StringResources.Get(11260),
				StringResources.Get(11293),
				StringResources.Get(11326),
				StringResources.Get(11359),
				StringResources.Get(11392),
				StringResources.Get(11425),
				StringResources.Get(11458),
				StringResources.Get(11491),
				StringResources.Get(11524)
			};
			for (int i = 0; i < names.Length; i++)
			{
				if (fullName.EndsWith(names[i]))
				{
					return true;
				}
			}
			return false;
		}



		/// <summary>
		/// Finds the first assembly on the call stack that is not excluded.
		/// </summary>
		private void InitializeAssemblyReference()
		{
			try
			{
				// An assembly found earlier or set through the Assembly property is reused, so the
				// stack walk happens only until one is found.
				if (_assembly == null)
				{
					StackTrace stackTrace = new StackTrace(false);
					int frameCount = 0;
					while (frameCount < stackTrace.FrameCount)
					{
						StackFrame stackFrame = stackTrace.GetFrame(frameCount);
						MethodBase method = stackFrame.GetMethod();
						if (method != null)
						{
							Type declaringType = method.DeclaringType;
							// Frames without a method or declaring type, such as dynamic methods,
							// are skipped.
							if (declaringType != null)
							{
								System.Reflection.Assembly assemblyObj = declaringType.Assembly;
								if (!IsExcludedAssembly(assemblyObj.GetName().FullName))
								{
									_assembly = assemblyObj;
									return;
								}
							}
						}
						frameCount++;
					}
				}
			}
			catch
			{
			}
		}



		internal virtual bool VerifyAssembly()
		{
			try
			{
				InitializeAssemblyReference();
				// Every assembly on the stack was excluded.
				if (_assembly == null)
				{
					throw new Exception(StringResources.Get(11557));
				}
				AssemblyName name = _assembly.GetName();
				return MatchesAssemblyName(name);
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.AssemblyMismatch] = ex;
			}
			return false;
		}



		/// <summary>
		/// Compares only the parts selected in _assemblyMatch; with Name and Major selected,
		/// version 2.5 of the same name matches a target of 2.0, while 3.0 does not.
		/// </summary>
		internal bool MatchesAssemblyName(AssemblyName name)
		{
			if ((_assemblyMatch & AssemblyMatch.Name) != 0)
			{
				if (name.Name != _targetAssemblyName.Name)
				{
					return false;
				}
			}
			if ((_assemblyMatch & AssemblyMatch.Major) != 0)
			{
				if (name.Version.Major != _targetAssemblyName.Version.Major)
				{
					return false;
				}
			}
			if ((_assemblyMatch & AssemblyMatch.Minor) != 0)
			{
				if (name.Version.Minor != _targetAssemblyName.Version.Minor)
				{
					return false;
				}
			}
			if ((_assemblyMatch & AssemblyMatch.Build) != 0)
			{
				if (name.Version.Build != _targetAssemblyName.Version.Build)
				{
					return false;
				}
			}
			if ((_assemblyMatch & AssemblyMatch.Revision) != 0)
			{
				if (name.Version.Revision != _targetAssemblyName.Version.Revision)
				{
					return false;
				}
			}
			if ((_assemblyMatch & AssemblyMatch.PublicKeyToken) != 0)
			{
				// Compares the first 8 bytes of the two public key tokens.
				if (!LicenseUtil.AreEqual(name.GetPublicKeyToken(), 0, _targetAssemblyName.GetPublicKeyToken(), 0, 8))
				{
					return false;
				}
			}
			return true;
		}



		private static bool IsCompatibilityTypePresent()
		{
			return Type.GetType(StringResources.Get(12002)) != null;
		}



		/// <summary>
		/// Empty names pass. On runtime version 4 or later, and unless the resource-named type is
		/// present, ManagedModuleCheck decides; otherwise NativeMethods.CheckModule does.
		/// </summary>
		internal static bool CheckModule(string name)
		{
			try
			{
				if (name == null || name.Length == 0)
				{
					return true;
				}
				if (Environment.Version.Major >= 4)
				{
					if (!IsCompatibilityTypePresent())
					{
						return ManagedModuleCheck.Check(name);
					}
				}
				bool found = false;
				bool result = NativeMethods.CheckModule(name, true, ref found);
				// A module that is not found fails whatever the native result says.
				return !found ? false : result;
			}
			catch (DllNotFoundException)
			{
				// A missing native library counts as a pass.
				return true;
			}
		}



		/// <summary>
		/// Drops the timer first; RunTimeUsed then reports the whole allowance through the flag.
		/// </summary>
		internal void OnRunTimeElapsed(object sender, EventArgs e)
		{
			StopRunTimeTimer();
			_status |= LicenseStatus.RunTimeExceeded;
			if (RunTimeExceeded != null)
			{
				RunTimeExceeded(this, EventArgs.Empty);
			}
		}



		/// <summary>
		/// Adds the interval and compares with the limit; with a limit of 60 and an interval of 1
		/// the event is raised on the tick that brings the total to 60.
		/// </summary>
		internal void OnCumulativeTimerTick(object sender, EventArgs e)
		{
			UsageTracker usage = Usage;
			usage.CumulativeRunTime = usage.CumulativeRunTime + CumulativeTimerInterval;
			if (Usage.CumulativeRunTime >= _maxCumulativeRunTime)
			{
				StopCumulativeRunTimeTimer();
				_status |= LicenseStatus.CumulativeRunTimeExceeded;
				if (CumulativeRunTimeExceeded != null)
				{
					CumulativeRunTimeExceeded(this, EventArgs.Empty);
				}
			}
		}



		/// <summary>
		/// Errors while stopping are ignored so Dispose can go on with its other steps.
		/// </summary>
		private void StopRunTimeTimer()
		{
			try
			{
				if (_runTimeTimer != null)
				{
					_runTimeTimer.Stop();
					_runTimeTimer = null;
				}
			}
			catch
			{
			}
		}



		private void StopCumulativeRunTimeTimer()
		{
			try
			{
				if (_cumulativeRunTimeTimer != null)
				{
					_cumulativeRunTimeTimer.Stop();
					_cumulativeRunTimeTimer = null;
				}
			}
			catch
			{
			}
		}



		/// <summary>
		/// release is true only when this instance holds a slot; ValidateLicense passes false after
		/// a failed wait because no slot was taken.
		/// </summary>
		private void CloseInstanceSemaphore(bool release)
		{
			try
			{
				if (_instanceSemaphore != null)
				{
					if (release)
					{
						_instanceSemaphore.Release(1);
					}
					_instanceSemaphore.Close();
					_instanceSemaphore = null;
				}
			}
			catch
			{
			}
		}



		/// <summary>
		/// Gets the status of this license after performing all of the required
		/// status checks.
		/// </summary>
		public virtual LicenseStatus Status
		{
			// The first read runs the full validation; later reads return the cached flags until a
			// reset.
			get
			{
				EnsureValidated();
				return _status;
			}
		}



		/// <summary>
		/// Returns an exception that was thrown by this instance
		/// for a particular check.
		/// </summary>
		public Exception GetException(LicenseStatus status)
		{
			if (_exceptions.ContainsKey(status))
			{
				return _exceptions[status] as Exception;
			}
			return null;
		}



		internal void EnsureValidated()
		{
			if (_status == LicenseStatus.NotEvaluated)
			{
				ValidateLicense();
			}
		}



		internal UsageTracker Usage
		{
			get
			{
				// Created lazily through the virtual CreateUsageTracker, so a derived class can
				// supply its own tracker.
				if (_usage == null)
				{
					_usage = CreateUsageTracker();
				}
				return _usage;
			}
		}



		internal virtual UsageTracker CreateUsageTracker()
		{
			return new UsageTracker(this);
		}



		internal LicenseExtension Extension
		{
			get
			{
				// Created lazily through the virtual CreateExtension, like Usage.
				if (_extension == null)
				{
					_extension = CreateExtension();
				}
				return _extension;
			}
		}



		internal virtual LicenseExtension CreateExtension()
		{
			return new LicenseExtension(this);
		}



		/// <summary>
		/// An empty key returns MaxActivations; otherwise the user-data entry for the key is parsed
		/// as an integer, and a missing or unparsable entry gives 0.
		/// </summary>
		public virtual int GetLimit(string key)
		{
			if (LicenseUtil.IsNullOrEmpty(key))
			{
				return MaxActivations;
			}
			try
			{
				string value = GetUserDataValue(key, StringResources.Get(1869));
				if (value != null)
				{
					return int.Parse(value);
				}
			}
			catch
			{
			}
			return 0;
		}



		public string UserName
		{
			get
			{
				return _userName;
			}
			set
			{
				_userName = value;
			}
		}



		public string Company
		{
			get
			{
				return _company;
			}
			set
			{
				_company = value;
			}
		}



		/// <summary>
		/// Joins code, user name and company with a resource separator; null parts become empty
		/// text. Activation-related service calls send this, encrypted, as the identity.
		/// </summary>
		private string GetLicenseIdentity()
		{
			return string.Concat(new string[]
			{
				_licenseCode,
				StringResources.Get(1869),
				_userName,
				StringResources.Get(1869),
				_company
			});
		}



		/// <summary>
		/// Asks the service for the activated license of this identity and machine. A Revoked
		/// answer adds that flag; a parsable code replaces these settings and the status, is saved
		/// unless it is a floating license without a lease, and removes any deactivation marker.
		/// </summary>
		private void RefreshActivation()
		{
			// Set first so every failure path, including an empty answer, leaves it set.
			_status |= LicenseStatus.ActivationCheckFailed;
			try
			{
				string[] names = { StringResources.Get(12074), StringResources.Get(12097), StringResources.Get(12132) };
				string[] values = { EncryptMessage(GetLicenseIdentity()), Convert.ToBase64String(GetLocalMachineCode()), _serviceToken };
				string response = CallService(StringResources.Get(12165), names, values);
				if (!LicenseUtil.IsNullOrEmpty(response))
				{
					response = DecryptMessage(response);
					if (!LicenseUtil.IsNullOrEmpty(response))
					{
						if (response == LicenseStatus.Revoked.ToString())
						{
							_status |= LicenseStatus.Revoked;
						}
						else
						{
							// The answer is parsed into a separate instance with the same key, so
							// an unusable answer leaves this license untouched.
							CryptoLicense license = new CryptoLicense(response, _validationKey);
							if (license.EnsureParsed())
							{
								_transferring = true;
								// TransferState copies settings and calls Dispose, so
								// _transferring keeps ReleaseFloatingLicense from releasing the
								// license meanwhile.
								TransferState(license);
								_transferring = false;
								// Replacing the status drops ActivationCheckFailed; the checks
								// after activation in ValidateLicense add their flags again.
								_status = LicenseStatus.Valid;
								bool save = false;
								if (IsFloatingLicense)
								{
									if (HasLeaseTime)
									{
										save = true;
									}
								}
								else
								{
									save = true;
								}
								if (save)
								{
									if (!SaveLicense())
									{
										// The inner exception is whatever SaveLicense last stored
										// under NotEvaluated.
										throw new Exception(StringResources.Get(12182), _exceptions[LicenseStatus.NotEvaluated] as Exception);
									}
								}
								DeleteDeactivationMarker();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.ActivationCheckFailed] = ex;
			}
		}



		/// <summary>
		/// Makes the same request as RefreshActivation but only reports whether the answer parses
		/// as a license; nothing in this instance changes. Exceptions reach HeartbeatWorker, which
		/// counts them as failures.
		/// </summary>
		private bool CheckActivationWithServer()
		{
			string[] names = { StringResources.Get(12074), StringResources.Get(12097), StringResources.Get(12132) };
			string[] values = { EncryptMessage(GetLicenseIdentity()), Convert.ToBase64String(GetLocalMachineCode()), _serviceToken };
			string response = CallService(StringResources.Get(12165), names, values);
			if (!LicenseUtil.IsNullOrEmpty(response))
			{
				response = DecryptMessage(response);
				if (!LicenseUtil.IsNullOrEmpty(response))
				{
					CryptoLicense license = new CryptoLicense(response, _validationKey);
					if (license.EnsureParsed())
					{
						return true;
					}
				}
			}
			return false;
		}



		private void CheckWithServer()
		{
			// Set first and cleared only by a decrypted answer that parses as true; errors leave
			// it set.
			_status |= LicenseStatus.ServerCheckFailed;
			try
			{
				string[] names = { StringResources.Get(12074), StringResources.Get(12097), StringResources.Get(12132) };
				string[] values = { EncryptMessage(_licenseCode), Convert.ToBase64String(GetLocalMachineCode()), _serviceToken };
				string response = CallService(StringResources.Get(12356), names, values);
				if (!LicenseUtil.IsNullOrEmpty(response))
				{
					response = DecryptMessage(response);
					if (!LicenseUtil.IsNullOrEmpty(response))
					{
						bool valid = bool.Parse(response);
						if (valid)
						{
							_status &= ~LicenseStatus.ServerCheckFailed;
						}
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.ServerCheckFailed] = ex;
			}
		}



		public bool AlwaysReleaseFloatingLicense
		{
			get
			{
				return _alwaysReleaseFloating;
			}
			set
			{
				_alwaysReleaseFloating = value;
			}
		}



		internal void ReleaseFloatingLicense()
		{
			// Skipped while RefreshActivation is taking over state.
			if (_transferring)
			{
				return;
			}
			try
			{
				// Both the activation-limit and floating bits must be set.
				if ((_features & (LicenseFeatures.MaxActivations | LicenseFeatures.FloatingLicense)) != (LicenseFeatures.MaxActivations | LicenseFeatures.FloatingLicense))
				{
					return;
				}
				// A leased license is released only from ReleaseLicense; a license with a
				// heartbeat but no lease only when AlwaysReleaseFloatingLicense is set; one with
				// neither is released on each Dispose after validation.
				if ((_features & LicenseFeatures.LeaseTime) != 0 && !_releasing)
				{
					return;
				}
				if ((_features & LicenseFeatures.LeaseTime) == 0 && (_features & LicenseFeatures.FloatingHeartbeat) != 0 && !_alwaysReleaseFloating)
				{
					return;
				}
				// Nothing is released when the activation itself did not succeed.
				if ((_status & LicenseStatus.ActivationCheckFailed) != 0)
				{
					return;
				}
				string[] names = { StringResources.Get(12074), StringResources.Get(12097), StringResources.Get(12132) };
				string[] values = { EncryptMessage(GetLicenseIdentity()), Convert.ToBase64String(GetLocalMachineCode()), _serviceToken };
				CallService(StringResources.Get(12387), names, values);
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.Deactivated] = ex;
			}
		}



		public ActivationResult Activate(string serial)
		{
			return Activate(serial, string.Empty);
		}



		public ActivationResult Activate(string serial, string userData)
		{
			try
			{
				// Anything that is not a serial number is rejected before the service is called.
				if (!IsSerialCode(serial))
				{
					return ActivationResult.InvalidSerial;
				}
				string[] names = { StringResources.Get(12408), StringResources.Get(12097), StringResources.Get(12421), StringResources.Get(12132) };
				string[] values = { EncryptMessage(serial), Convert.ToBase64String(GetLocalMachineCode()), EncryptMessage(userData), _serviceToken };
				string response = CallService(StringResources.Get(12438), names, values);
				// A non-empty decrypted answer becomes the license code through LicenseCode, which
				// resets and reparses; Success means only that an answer was stored, and its
				// validity shows in Status.
				response = DecryptMessage(response);
				if (response != null)
				{
					if (response.Length > 0)
					{
						LicenseCode = response;
						return ActivationResult.Success;
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.ActivationFailed] = ex;
			}
			return ActivationResult.Failed;
		}



		public bool RetrieveLicense(string key)
		{
			try
			{
				// Looks up a license by key at the service; a non-empty answer replaces the code
				// and resets the status.
				string[] names = { StringResources.Get(12467), StringResources.Get(12132) };
				string[] values = { EncryptMessage(key), _serviceToken };
				string response = CallService(StringResources.Get(12484), names, values);
				response = DecryptMessage(response);
				if (response != null)
				{
					if (response.Length > 0)
					{
						LicenseCode = response;
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}
			return false;
		}



		public virtual void OnPrepareRequest(HttpWebRequest request)
		{
			if (PrepareRequest != null)
			{
				PrepareRequestEventArgs args = new PrepareRequestEventArgs(request);
				PrepareRequest(this, args);
			}
		}



		/// <summary>
		/// Posts the given values to a method of the license service and returns its answer.
		/// </summary>
		public string CallService(string method, string[] names, string[] values)
		{
			// Fails at once without a service URL.
			if (_licenseServiceUrl == null || _licenseServiceUrl.Length == 0)
			{
				throw new InvalidOperationException(StringResources.Get(12591));
			}
			// The method name is appended to the service URL; PrepareRequest handlers see the
			// request before the method and content type below are set.
			string url = LicenseUtil.CombineUrl(_licenseServiceUrl, method);
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			OnPrepareRequest(request);
			request.Method = StringResources.Get(12793);
			request.ContentType = StringResources.Get(12802);
			string postData = LicenseUtil.BuildPostData(names, values);
			// The form body is sent as ASCII bytes; the Base64 fields EncryptMessage produces fit
			// that.
			byte[] bytes = Encoding.ASCII.GetBytes(postData);
			request.ContentLength = bytes.Length;
			// An empty body skips opening the request stream and sends ContentLength 0.
			if (bytes.Length > 0)
			{
				Stream requestStream = request.GetRequestStream();
				requestStream.Write(bytes, 0, bytes.Length);
				requestStream.Close();
			}
			WebResponse response = null;
			string result = null;
			StreamReader reader = null;
			try
			{
				response = request.GetResponse();
				reader = new StreamReader(response.GetResponseStream());
				result = reader.ReadToEnd();
				// A non-empty reply must be XML; only the text of its root element is kept.
				// XmlResolver is null, so no external resources are fetched while loading.
				if (result.Length > 0)
				{
					try
					{
						XmlDocument document = new XmlDocument();
						document.XmlResolver = null;
						document.LoadXml(result);
						result = document.DocumentElement.InnerText;
					}
					catch
					{
						// A reply that is not XML becomes a generic exception and the parse error
						// is dropped.
						throw new Exception(StringResources.Get(12869));
					}
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				if (response != null)
				{
					response.Close();
				}
			}
			// A reply starting with a resource prefix is a service error; the rest of the text
			// becomes the LicenseServiceException message.
			if (result.StartsWith(StringResources.Get(12902)))
			{
				throw new LicenseServiceException(result.Substring(StringResources.Get(12902).Length));
			}
			return result;
		}



		public bool IncludeSignature
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.Signed) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value)
				{
					_features |= LicenseFeatures.Signed;
					return;
				}
				_features &= ~LicenseFeatures.Signed;
			}
		}



		public string PresetCode
		{
			get
			{
				EnsureParsed();
				return _presetCode;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_presetCode = value;
				if (_presetCode != null)
				{
					if (_presetCode.Length > 0)
					{
						_features |= LicenseFeatures.PresetCode;
						return;
					}
				}
				_features &= ~LicenseFeatures.PresetCode;
			}
		}



		/// <summary>
		/// Reading the settings first makes sure a loaded code has been parsed.
		/// </summary>
		public string GenerateLicenseCode()
		{
			EnsureParsed();
			try
			{
				// A preset code is returned as it is, without encoding.
				if ((_features & LicenseFeatures.PresetCode) != 0)
				{
					return _presetCode;
				}
				LicenseFeatures savedFeatures = _features;
				try
				{
					// Only a license with a signature is encoded: the settings are serialized as
					// run-time only and unsigned, the first four bytes are overwritten with the
					// flags Serialize left, and data plus signature are encoded, the key size
					// choosing the Encode overload. Any error gives an empty string.
					if (_signature != null)
					{
						_features &= ~(LicenseFeatures.DesignTimeUsage | LicenseFeatures.Signed);
						_features |= LicenseFeatures.RuntimeUsage;
						byte[] data = Serialize();
						byte[] flags = BitConverter.GetBytes((uint)_features);
						flags.CopyTo(data, 0);
						return LicenseCrypto.GetKeySize(_validationKeyBytes) == 64
							? LicenseCrypto.Encode(data, _signature, 4, false)
							: LicenseCrypto.Encode(data, _signature);
					}
				}
				finally
				{
					// Restores the caller's feature bits, undoing the run-time-only change and any
					// bits Serialize adjusted.
					_features = savedFeatures;
				}
			}
			catch
			{
			}
			return string.Empty;
		}



		/// <summary>
		/// Writes the license settings into their binary form.
		/// </summary>
		internal byte[] Serialize()
		{
			// Two passes: first it adds up the size of each present field starting with the
			// four-byte flags, then writes the fields at a running position. The write order
			// differs from the sizing order, which matters only for the total.
			byte[] userDataBytes = null;
			int size = 4;
			if ((_features & LicenseFeatures.Edition) != 0)
			{
				_features |= LicenseFeatures.Edition;
				size += 4;
			}
			// With Signed set, no preset code and no signature yet, it calls itself with Signed
			// cleared and run-time only set, and signs those bytes with the key; the inner call
			// does not recurse because Signed is clear.
			if ((_features & LicenseFeatures.Signed) != 0 && (_features & LicenseFeatures.PresetCode) == 0)
			{
				LicenseFeatures savedFeatures = _features;
				_features &= ~LicenseFeatures.DesignTimeUsage;
				_features &= ~LicenseFeatures.Signed;
				_features |= LicenseFeatures.RuntimeUsage;
				if (_signature == null)
				{
					byte[] unsigned = Serialize();
					_signature = LicenseCrypto.Sign(_validationKeyBytes, unsigned);
				}
				// Restores the caller's bits and keeps Signed so the signature is written below.
				_features = savedFeatures | LicenseFeatures.Signed;
				size += _signature.Length;
			}
			if ((_features & LicenseFeatures.DateGenerated) != 0)
			{
				_features |= LicenseFeatures.DateGenerated;
				size += 8;
			}
			if ((_features & LicenseFeatures.Expiration) != 0)
			{
				_features |= LicenseFeatures.Expiration;
				size += 8;
			}
			if ((_features & LicenseFeatures.MachineCode) != 0)
			{
				_features |= LicenseFeatures.MachineCode;
				// Two-byte length prefix followed by the machine code bytes.
				size += _machineCode.Length + 2;
			}
			if ((_features & LicenseFeatures.UserData) != 0)
			{
				_features |= LicenseFeatures.UserData;
				byte[] text = Encoding.UTF8.GetBytes(_userData);
				// Length prefix holding the UTF-8 byte count, then the text; "ab" takes 2 + 2 = 4
				// bytes.
				byte[] length = BitConverter.GetBytes((ushort)text.Length);
				userDataBytes = new byte[text.Length + 2];
				length.CopyTo(userDataBytes, 0);
				text.CopyTo(userDataBytes, 2);
				size += userDataBytes.Length;
			}
			if ((_features & LicenseFeatures.MaxActivations) != 0)
			{
				_features |= LicenseFeatures.MaxActivations;
				size += 2;
			}
			if ((_features & LicenseFeatures.MaxExecutions) != 0)
			{
				_features |= LicenseFeatures.MaxExecutions;
				size += 2;
			}
			if ((_features & LicenseFeatures.MaxUsageDays) != 0)
			{
				_features |= LicenseFeatures.MaxUsageDays;
				size += 2;
			}
			if ((_features & LicenseFeatures.MaxUniqueUsageDays) != 0)
			{
				_features |= LicenseFeatures.MaxUniqueUsageDays;
				size += 2;
			}
			if ((_features & LicenseFeatures.MaxInstances) != 0)
			{
				_features |= LicenseFeatures.MaxInstances;
				// One byte: the write below stores the low eight bits of the value.
				size++;
			}
			if ((_features & LicenseFeatures.MaxRunTime) != 0)
			{
				_features |= LicenseFeatures.MaxRunTime;
				size += 2;
			}
			if ((_features & LicenseFeatures.MaxCumulativeRunTime) != 0)
			{
				_features |= LicenseFeatures.MaxCumulativeRunTime;
				size += 2;
			}
			if ((_features & LicenseFeatures.NumberOfLicenses) != 0)
			{
				_features |= LicenseFeatures.NumberOfLicenses;
				size += 2;
			}

			byte[] assemblyBytes = null;
			if ((_features & LicenseFeatures.TargetAssembly) != 0)
			{
				_features |= LicenseFeatures.TargetAssembly;
				// The match mask is rebuilt from the target name on every serialization.
				_assemblyMatch = AssemblyMatch.None;
				if (_targetAssemblyName != null)
				{
					if (!LicenseUtil.IsNullOrEmpty(_targetAssemblyName.Name))
					{
						_assemblyMatch |= AssemblyMatch.Name;
					}
					// A version part is matched only when it lies from 0 to int.MaxValue - 1;
					// parts a Version leaves unspecified are -1 and are left out.
					if (_targetAssemblyName.Version.Major < int.MaxValue)
					{
						if (_targetAssemblyName.Version.Major >= 0)
						{
							_assemblyMatch |= AssemblyMatch.Major;
						}
					}
					if (_targetAssemblyName.Version.Minor < int.MaxValue)
					{
						if (_targetAssemblyName.Version.Minor >= 0)
						{
							_assemblyMatch |= AssemblyMatch.Minor;
						}
					}
					if (_targetAssemblyName.Version.Build < int.MaxValue)
					{
						if (_targetAssemblyName.Version.Build >= 0)
						{
							_assemblyMatch |= AssemblyMatch.Build;
						}
					}
					if (_targetAssemblyName.Version.Revision < int.MaxValue)
					{
						if (_targetAssemblyName.Version.Revision >= 0)
						{
							_assemblyMatch |= AssemblyMatch.Revision;
						}
					}
					if (!LicenseUtil.IsNullOrEmpty(_targetAssemblyName.GetPublicKeyToken()))
					{
						_assemblyMatch |= AssemblyMatch.PublicKeyToken;
					}
				}
				MemoryStream stream = new MemoryStream();
				BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
				// Mask byte first, then the selected parts in the order MatchesAssemblyName tests
				// them; BinaryWriter writes the name with a length prefix, each version part as
				// four bytes and the token bytes raw.
				writer.Write((byte)_assemblyMatch);
				if ((_assemblyMatch & AssemblyMatch.Name) != 0)
				{
					writer.Write(_targetAssemblyName.Name);
				}
				if ((_assemblyMatch & AssemblyMatch.Major) != 0)
				{
					writer.Write(_targetAssemblyName.Version.Major);
				}
				if ((_assemblyMatch & AssemblyMatch.Minor) != 0)
				{
					writer.Write(_targetAssemblyName.Version.Minor);
				}
				if ((_assemblyMatch & AssemblyMatch.Build) != 0)
				{
					writer.Write(_targetAssemblyName.Version.Build);
				}
				if ((_assemblyMatch & AssemblyMatch.Revision) != 0)
				{
					writer.Write(_targetAssemblyName.Version.Revision);
				}
				if ((_assemblyMatch & AssemblyMatch.PublicKeyToken) != 0)
				{
					byte[] token = _targetAssemblyName.GetPublicKeyToken();
					if (token == null)
					{
						token = new byte[0];
					}
					writer.Write(token);
				}
				assemblyBytes = stream.ToArray();
				size += assemblyBytes.Length;
				writer.Close();
			}

			byte[] domainBytes = null;
			if ((_features & LicenseFeatures.Domains) != 0)
			{
				_features |= LicenseFeatures.Domains;
				byte[] text = Encoding.UTF8.GetBytes(_domains);
				byte[] length = BitConverter.GetBytes((ushort)text.Length);
				domainBytes = new byte[text.Length + 2];
				length.CopyTo(domainBytes, 0);
				text.CopyTo(domainBytes, 2);
				size += domainBytes.Length;
			}
			if ((_features & LicenseFeatures.Features) != 0)
			{
				_features |= LicenseFeatures.Features;
				// One length byte followed by the feature bits.
				size += _featureBits.Length + 1;
			}
			if ((_features & LicenseFeatures.LeaseTime) != 0)
			{
				_features |= LicenseFeatures.LeaseTime;
				size += 8;
			}

			byte[] presetCodeBytes = null;
			if ((_features & LicenseFeatures.PresetCode) != 0)
			{
				_features |= LicenseFeatures.PresetCode;
				byte[] text = Encoding.UTF8.GetBytes(_presetCode);
				byte[] length = BitConverter.GetBytes((ushort)text.Length);
				presetCodeBytes = new byte[text.Length + 2];
				length.CopyTo(presetCodeBytes, 0);
				text.CopyTo(presetCodeBytes, 2);
				size += presetCodeBytes.Length;
			}
			if ((_features & LicenseFeatures.FloatingHeartbeat) != 0)
			{
				_features |= LicenseFeatures.FloatingHeartbeat;
				size += 4;
			}
			// LicenseKind and Options bits follow their fields here rather than any setter, so a
			// cleared kind or option set removes the bit.
			if (_licenseKind != LicenseKind.None)
			{
				_features |= LicenseFeatures.LicenseKind;
				size++;
			}
			else
			{
				_features &= ~LicenseFeatures.LicenseKind;
			}
			if (_options != LicenseOptions.None)
			{
				_features |= LicenseFeatures.Options;
				size++;
			}
			else
			{
				_features &= ~LicenseFeatures.Options;
			}
			// The end date and activated machine code depend on _options bits, not _features.
			if ((_options & LicenseOptions.EndDate) != 0)
			{
				size += 8;
			}
			if ((_options & LicenseOptions.ActivatedMachineCode) != 0)
			{
				size += _activatedMachineCode.Length + 2;
			}

			byte[] additionalInfoBytes = null;
			if ((_options & LicenseOptions.AdditionalInfo) != 0)
			{
				byte[] text = Encoding.UTF8.GetBytes(_additionalInfo);
				byte[] length = BitConverter.GetBytes((ushort)text.Length);
				additionalInfoBytes = new byte[text.Length + 2];
				length.CopyTo(additionalInfoBytes, 0);
				text.CopyTo(additionalInfoBytes, 2);
				size += additionalInfoBytes.Length;
			}

			// Second pass; the buffer is exactly the size counted above.
			byte[] result = new byte[size];
			int position = 0;
			// The flags are written as they stand after the adjustments above.
			byte[] bytes = BitConverter.GetBytes((uint)_features);
			bytes.CopyTo(result, position);
			position += 4;
			if ((_features & LicenseFeatures.Edition) != 0)
			{
				bytes = BitConverter.GetBytes((int)_edition);
				bytes.CopyTo(result, position);
				position += 4;
			}
			if ((_features & LicenseFeatures.DateGenerated) != 0)
			{
				bytes = BitConverter.GetBytes(_dateGenerated.ToFileTime());
				bytes.CopyTo(result, position);
				position += 8;
			}
			if ((_features & LicenseFeatures.Expiration) != 0)
			{
				bytes = BitConverter.GetBytes(_dateExpires.ToFileTime());
				bytes.CopyTo(result, position);
				position += 8;
			}
			if ((_features & LicenseFeatures.MachineCode) != 0)
			{
				bytes = BitConverter.GetBytes((short)_machineCode.Length);
				bytes.CopyTo(result, position);
				position += 2;
				_machineCode.CopyTo(result, position);
				position += _machineCode.Length;
			}
			if ((_features & LicenseFeatures.MaxActivations) != 0)
			{
				bytes = BitConverter.GetBytes(_maxActivations);
				bytes.CopyTo(result, position);
				position += 2;
			}
			if ((_features & LicenseFeatures.MaxUsageDays) != 0)
			{
				bytes = BitConverter.GetBytes(_maxUsageDays);
				bytes.CopyTo(result, position);
				position += 2;
			}
			if ((_features & LicenseFeatures.MaxExecutions) != 0)
			{
				bytes = BitConverter.GetBytes(_maxExecutions);
				bytes.CopyTo(result, position);
				position += 2;
			}
			if ((_features & LicenseFeatures.MaxUniqueUsageDays) != 0)
			{
				bytes = BitConverter.GetBytes(_maxUniqueUsageDays);
				bytes.CopyTo(result, position);
				position += 2;
			}
			if ((_features & LicenseFeatures.MaxInstances) != 0)
			{
				result[position] = (byte)_maxInstances;
				position++;
			}
			if ((_features & LicenseFeatures.MaxRunTime) != 0)
			{
				bytes = BitConverter.GetBytes(_maxRunTime);
				bytes.CopyTo(result, position);
				position += 2;
			}
			if ((_features & LicenseFeatures.MaxCumulativeRunTime) != 0)
			{
				bytes = BitConverter.GetBytes(_maxCumulativeRunTime);
				bytes.CopyTo(result, position);
				position += 2;
			}
			if ((_features & LicenseFeatures.NumberOfLicenses) != 0)
			{
				bytes = BitConverter.GetBytes(_numberOfLicenses);
				bytes.CopyTo(result, position);
				position += 2;
			}
			if ((_features & LicenseFeatures.UserData) != 0)
			{
				userDataBytes.CopyTo(result, position);
				position += userDataBytes.Length;
			}
			// The signature follows the user data and is written only when Signed is set and a
			// non-empty signature exists.
			if ((_features & LicenseFeatures.Signed) != 0 && _signature != null && _signature.Length > 0)
			{
				_signature.CopyTo(result, position);
				position += _signature.Length;
			}
			if ((_features & LicenseFeatures.TargetAssembly) != 0)
			{
				assemblyBytes.CopyTo(result, position);
				position += assemblyBytes.Length;
			}
			if ((_features & LicenseFeatures.Domains) != 0)
			{
				domainBytes.CopyTo(result, position);
				position += domainBytes.Length;
			}
			if ((_features & LicenseFeatures.Features) != 0)
			{
				result[position] = (byte)_featureBits.Length;
				position++;
				_featureBits.CopyTo(result, position);
				position += _featureBits.Length;
			}
			if ((_features & LicenseFeatures.LeaseTime) != 0)
			{
				bytes = BitConverter.GetBytes(_leaseTime.Ticks);
				bytes.CopyTo(result, position);
				position += 8;
			}
			if ((_features & LicenseFeatures.PresetCode) != 0)
			{
				presetCodeBytes.CopyTo(result, position);
				position += presetCodeBytes.Length;
			}
			if ((_features & LicenseFeatures.FloatingHeartbeat) != 0)
			{
				bytes = BitConverter.GetBytes(_heartbeatInterval);
				bytes.CopyTo(result, position);
				position += 4;
			}
			if ((_features & LicenseFeatures.LicenseKind) != 0)
			{
				result[position] = (byte)_licenseKind;
				position++;
			}
			if ((_features & LicenseFeatures.Options) != 0)
			{
				result[position] = (byte)_options;
				position++;
			}
			if ((_options & LicenseOptions.EndDate) != 0)
			{
				// Written as a Windows file time like the other dates.
				bytes = BitConverter.GetBytes(_endDate.ToFileTime());
				bytes.CopyTo(result, position);
				position += 8;
			}
			if ((_options & LicenseOptions.ActivatedMachineCode) != 0)
			{
				bytes = BitConverter.GetBytes((short)_activatedMachineCode.Length);
				bytes.CopyTo(result, position);
				position += 2;
				_activatedMachineCode.CopyTo(result, position);
				position += _activatedMachineCode.Length;
			}
			if ((_options & LicenseOptions.AdditionalInfo) != 0)
			{
				additionalInfoBytes.CopyTo(result, position);
				position += additionalInfoBytes.Length;
			}
			return result;
		}



		[ComVisible(false)]
		public AssemblyName TargetAssemblyName
		{
			get
			{
				EnsureParsed();
				return _targetAssemblyName;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_targetAssemblyName = value;
				if (value == null)
				{
					_features &= ~LicenseFeatures.TargetAssembly;
					return;
				}
				_features |= LicenseFeatures.TargetAssembly;
			}
		}



		[ComVisible(false)]
		public bool HasTargetAssemblyName
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.TargetAssembly) != 0;
			}
		}



		[ComVisible(false)]
		public bool RequireAdditionalCheck
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.AdditionalCheck) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (!value)
				{
					_features &= ~LicenseFeatures.AdditionalCheck;
					return;
				}
				_features |= LicenseFeatures.AdditionalCheck;
			}
		}



		public Assembly Assembly
		{
			get
			{
				return _assembly;
			}
			set
			{
				_assembly = value;
			}
		}



		[EditorBrowsable(EditorBrowsableState.Never)]
		[ComVisible(false)]
		public void SetProperties(CryptoLicense source)
		{
			// Like TransferState, but also copies the load state so this instance does not verify
			// the code again.
			TransferState(source);
			_loadState = source._loadState;
		}



		/// <summary>
		/// Takes over another instance's settings, code, usage and extension objects, status and
		/// running timers.
		/// </summary>
		public virtual void TransferState(CryptoLicense source)
		{
			CopySettings(source);
			_licenseCode = source._licenseCode;
			// Usage and extension objects are shared, not copied, so their License back-reference
			// must point at this instance.
			_usage = source._usage;
			if (_usage != null)
			{
				_usage.License = this;
			}
			_extension = source._extension;
			if (_extension != null)
			{
				_extension.License = this;
			}
			_status = source._status;
			TransferTimers(source);
		}



		/// <summary>
		/// Moves ownership of the semaphore, timers and heartbeat thread; clearing them in the
		/// source keeps its Dispose from stopping what this instance now owns. The end-date watcher
		/// stays with the source.
		/// </summary>
		private void TransferTimers(CryptoLicense source)
		{
			_instanceSemaphore = source._instanceSemaphore;
			source._instanceSemaphore = null;
			_runTimeTimer = source._runTimeTimer;
			source._runTimeTimer = null;
			_cumulativeRunTimeTimer = source._cumulativeRunTimeTimer;
			source._cumulativeRunTimeTimer = null;
			_heartbeatStopEvent = source._heartbeatStopEvent;
			_heartbeatThread = source._heartbeatThread;
			source._heartbeatStopEvent = null;
			source._heartbeatThread = null;
		}



		[EditorBrowsable(EditorBrowsableState.Never)]
		public void CopySettings(CryptoLicense source)
		{
			// Settings are assigned field by field: the feature bits pass through LicenseUtil.Copy
			// and the assembly name is cloned, while the other arrays are assigned by reference.
			_features = source._features;
			_licenseKind = source._licenseKind;
			_options = source._options;
			_edition = source._edition;
			_featureBits = LicenseUtil.Copy(source._featureBits);
			_dateGenerated = source._dateGenerated;
			_dateExpires = source._dateExpires;
			_machineCode = source._machineCode;
			_activatedMachineCode = source._activatedMachineCode;
			_maxActivations = source._maxActivations;
			_userData = source._userData;
			_signature = source._signature;
			_maxUsageDays = source._maxUsageDays;
			_maxExecutions = source._maxExecutions;
			_maxUniqueUsageDays = source._maxUniqueUsageDays;
			_maxInstances = source._maxInstances;
			_maxRunTime = source._maxRunTime;
			_maxCumulativeRunTime = source._maxCumulativeRunTime;
			_numberOfLicenses = source._numberOfLicenses;
			_domains = source._domains;
			_additionalInfo = source._additionalInfo;
			_leaseTime = source._leaseTime;
			_heartbeatInterval = source._heartbeatInterval;
			_endDate = source._endDate;
			_presetCode = source._presetCode;
			_targetAssemblyName = source._targetAssemblyName == null
				? null
				: source._targetAssemblyName.Clone() as AssemblyName;
			// Stops this instance's own timers and threads; TransferState moves the source's in
			// afterwards.
			Dispose(true);
		}



		public PersistenceLocations StorageLocation
		{
			get
			{
				return _storageLocation;
			}
			set
			{
				// Changing the location resets status and load state and disposes, but keeps the
				// current code.
				_storageLocation = value;
				_status = LicenseStatus.NotEvaluated;
				_loadState = LicenseLoadState.Unknown;
				Dispose();
				_exceptions.Clear();
			}
		}



		/// <summary>
		/// Loads the license code from the storage location.
		/// </summary>
		public virtual bool LoadLicense()
		{
			// Reads the code from the chosen store and assigns it through LicenseCode, which
			// reparses; errors are stored under NotEvaluated and the method returns false.
			bool retval = false;
			try
			{
				if (_storageLocation == PersistenceLocations.File)
				{
					using (StreamReader reader = File.OpenText(FileName))
					{
						// The whole file is taken as the code; a serial number in it makes
						// LicenseCode throw, and the outer catch stores that.
						LicenseCode = reader.ReadToEnd();
						retval = true;
					}
				}

				if (_storageLocation == PersistenceLocations.Registry)
				{
					RegistryKey keyToCheck = null;
					string valueName = null;
					string currentPath = RegistryPath;
					// Tries the configured path, then the path GetUpOneLevelIfExists derives from
					// it, stopping at the first that yields a value.
					do
					{
						try
						{
							if (ParseRegistryPath(ref keyToCheck, ref valueName, currentPath, false))
							{
								using (keyToCheck)
								{
									object value = keyToCheck.GetValue(valueName);
									if (value == null)
									{
										throw new Exception(StringResources.Get(12927));
									}
									// The value may be UTF-8 bytes, as SaveLicense writes it, or a
									// string.
									if (value is byte[])
									{
										byte[] tmp = (byte[])value;
										LicenseCode = Encoding.UTF8.GetString(tmp, 0, tmp.Length);
										retval = true;
										// Success clears an error stored by an earlier attempt of
										// the loop.
										_exceptions[LicenseStatus.NotEvaluated] = null;
									}
									else if (value is string)
									{
										LicenseCode = (string)value;
										retval = true;
										_exceptions[LicenseStatus.NotEvaluated] = null;
									}
								}
							}
						}
						catch (Exception ex)
						{
							_exceptions[LicenseStatus.NotEvaluated] = ex;
						}

						if (retval)
						{
							break;
						}

						currentPath = GetUpOneLevelIfExists(currentPath);
					}
					while (currentPath != null);
				}

				if (_storageLocation == PersistenceLocations.Resource)
				{
					// Resource storage has no default name, so one must be set.
					if (_resourceName == null || _resourceName == "")
					{
						throw new Exception(StringResources.Get(13022));
					}

					string internalResourceName = _resourceName;
					InitializeAssemblyReference();
					if (_assembly == null)
					{
						throw new Exception(StringResources.Get(13115));
					}

					// Without a comma the name is a manifest resource read as ASCII text; with
					// one, the part before names a resource set, with a resource-named piece
					// removed, and the part after names the entry.
					int comma = internalResourceName.IndexOf(',');
					if (comma == -1)
					{
						Stream sr = _assembly.GetManifestResourceStream(internalResourceName);
						if (sr == null)
						{
							throw new Exception(StringResources.Get(13240));
						}
						StreamReader tr = new StreamReader(sr, Encoding.ASCII);
						LicenseCode = tr.ReadToEnd();
						tr.Close();
						sr.Close();
						retval = true;
					}
					else
					{
						string resources = internalResourceName.Substring(0, comma);
						resources = resources.Replace(StringResources.Get(13388), "");
						string resource = internalResourceName.Substring(comma + 1);
						ResourceManager rm = new ResourceManager(resources, _assembly);
						object objectToCheck = rm.GetObject(resource);
						if (objectToCheck == null)
						{
							throw new Exception(StringResources.Get(13240));
						}
						LicenseCode = objectToCheck as string;
						rm.ReleaseAllResources();
						retval = true;
					}
				}

				if (_storageLocation == PersistenceLocations.IsolatedStorage)
				{
					string path = IsolatedStorageKey;

					// Strip off {} if any
					path = path.Trim(new char[] { '{', '}' });

					try
					{
						// Store scoped to the user and the calling assembly; a missing file or
						// store leaves retval false.
						using (IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
						{
							using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(path, FileMode.Open, store))
							{
								StreamReader tr = new StreamReader(stream);
								LicenseCode = tr.ReadToEnd();
								// An empty file counts as not loaded, which covers what
								// EraseLicense leaves behind.
								if (!LicenseUtil.IsNullOrEmpty(LicenseCode))
								{
									retval = true;
								}
								tr.Close();
							}
						}
					}
					catch
					{
					}
				}

				if (_storageLocation == PersistenceLocations.None)
				{
					// None is not an error case for the return value; it just records why nothing
					// was loaded.
					_exceptions[LicenseStatus.NotEvaluated] = new InvalidOperationException(StringResources.Get(13409));
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}

			return retval;
		}



		/// <summary>
		/// When the path starts with a resource prefix, returns it with that prefix replaced by
		/// another; otherwise null, so the registry loops try at most one fallback path.
		/// </summary>
		private string GetUpOneLevelIfExists(string regPath)
		{
			if (regPath.StartsWith(StringResources.Get(13474)))
			{
				return regPath.Replace(StringResources.Get(13474), StringResources.Get(13495));
			}
			return null;
		}



		/// <summary>
		/// Saves the license code to the storage location.
		/// </summary>
		public virtual bool SaveLicense()
		{
			// Writes _licenseCode to the chosen store; resource storage cannot be written and
			// throws, and errors are stored under NotEvaluated.
			bool retval = false;
			try
			{
				if (_storageLocation == PersistenceLocations.File)
				{
					using (StreamWriter writer = File.CreateText(FileName))
					{
						writer.Write(_licenseCode);
						retval = true;
					}
				}

				if (_storageLocation == PersistenceLocations.Registry)
				{
					RegistryKey keyToCheck = null;
					string valueName = null;
					string currentPath = RegistryPath;
					do
					{
						try
						{
							// create is true, so missing keys along the path are created.
							if (ParseRegistryPath(ref keyToCheck, ref valueName, currentPath, true))
							{
								using (keyToCheck)
								{
									// Stored as UTF-8 bytes, one of the two forms LoadLicense
									// accepts.
									byte[] raw = Encoding.UTF8.GetBytes(_licenseCode);
									keyToCheck.SetValue(valueName, raw);
									retval = true;
									_exceptions[LicenseStatus.NotEvaluated] = null;
								}
							}
						}
						catch (Exception ex)
						{
							_exceptions[LicenseStatus.NotEvaluated] = ex;
						}

						if (retval)
						{
							break;
						}

						currentPath = GetUpOneLevelIfExists(currentPath);
					}
					while (currentPath != null);
				}

				if (_storageLocation == PersistenceLocations.Resource)
				{
					throw new InvalidOperationException(StringResources.Get(13550));
				}

				if (_storageLocation == PersistenceLocations.IsolatedStorage)
				{
					string path = IsolatedStorageKey;

					// Strip off {} if any
					path = path.Trim(new char[] { '{', '}' });

					try
					{
						using (IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
						{
							using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(path, FileMode.Create, store))
							{
								StreamWriter tw = new StreamWriter(stream);
								tw.Write(_licenseCode);
								tw.Close();
								retval = true;
							}
						}
					}
					catch
					{
					}
				}

				if (_storageLocation == PersistenceLocations.None)
				{
					_exceptions[LicenseStatus.NotEvaluated] = new InvalidOperationException(StringResources.Get(13409));
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}

			return retval;
		}



		/// <summary>
		/// Removes the license code from the storage location.
		/// </summary>
		public virtual bool EraseLicense()
		{
			// Removes the code from the file or registry value; isolated storage is truncated to
			// an empty file instead, and resource storage is left unchanged with false returned.
			bool retval = false;
			try
			{
				if (_storageLocation == PersistenceLocations.File)
				{
					try
					{
						if (File.Exists(FileName))
						{
							File.Delete(FileName);
							retval = true;
						}
					}
					catch
					{
					}
				}

				if (_storageLocation == PersistenceLocations.Registry)
				{
					RegistryKey keyToCheck = null;
					string valueName = null;
					string currentPath = RegistryPath;
					do
					{
						try
						{
							if (ParseRegistryPath(ref keyToCheck, ref valueName, currentPath, true))
							{
								using (keyToCheck)
								{
									// With false, a missing value does not throw, so this reports
									// success when nothing was there.
									keyToCheck.DeleteValue(valueName, false);
									retval = true;
									_exceptions[LicenseStatus.NotEvaluated] = null;
								}
							}
						}
						catch (Exception ex)
						{
							_exceptions[LicenseStatus.NotEvaluated] = ex;
						}

						if (retval)
						{
							break;
						}

						currentPath = GetUpOneLevelIfExists(currentPath);
					}
					while (currentPath != null);
				}

				if (_storageLocation == PersistenceLocations.IsolatedStorage)
				{
					string path = IsolatedStorageKey;

					// Strip off {} if any
					path = path.Trim(new char[] { '{', '}' });

					try
					{
						using (IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
						{
							// FileMode.Create truncates the existing file; retval stays false for
							// this store.
							using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(path, FileMode.Create, store))
							{
								// Just create it
							}
						}
					}
					catch
					{
					}
				}

				if (_storageLocation == PersistenceLocations.None)
				{
					_exceptions[LicenseStatus.NotEvaluated] = new InvalidOperationException(StringResources.Get(13409));
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}

			return retval;
		}



		private string GetDefaultLicenseFileName()
		{
			try
			{
				// The default file sits beside the executable, named after it with a resource
				// suffix; any error gives an empty name.
				string path = Application.ExecutablePath;
				string name = Path.GetFileNameWithoutExtension(path);
				path = Path.GetDirectoryName(path);
				path = Path.Combine(path, name + StringResources.Get(13663));
				return path;
			}
			catch
			{
			}
			return string.Empty;
		}



		private string GetDefaultRegistryPath()
		{
			try
			{
				// The default path embeds a hash of the validation key, so each key gets its own
				// registry location.
				string hash = LicenseUtil.GetHashString(_validationKey);
				hash = StringResources.Get(13680) + hash + StringResources.Get(13703);
				return hash;
			}
			catch
			{
			}
			return string.Empty;
		}



		public string FileName
		{
			get
			{
				// An empty name is replaced by the default on first read and kept.
				if (_fileName == null || _fileName.Length == 0)
				{
					_fileName = GetDefaultLicenseFileName();
				}
				return _fileName;
			}
			set
			{
				_fileName = value;
			}
		}



		public string ResourceName
		{
			get
			{
				return _resourceName;
			}
			set
			{
				_resourceName = value;
			}
		}



		/// <summary>
		/// Splits a path into hive, subkey and value name: text after the last '@' is the value
		/// name (empty without one), the start picks one of four hives from two accepted prefixes
		/// each, and the subkey is opened read-only or created. Throws without a backslash, for an
		/// unknown hive or a missing key.
		/// </summary>
		private bool ParseRegistryPath(ref RegistryKey key, ref string valueName, string path, bool create)
		{
			int position = path.LastIndexOf('\\');
			if (position == -1)
			{
				throw new Exception(StringResources.Get(13734));
			}

			int atPosition = path.LastIndexOf('@');
			if (atPosition == -1)
			{
				valueName = String.Empty;
			}
			else
			{
				valueName = path.Substring(atPosition + 1);
				path = path.Substring(0, atPosition);
			}

			if (path.StartsWith(StringResources.Get(13896)) || path.StartsWith(StringResources.Get(13905)))
			{
				key = Registry.LocalMachine;
				path = path.Substring(5);
			}
			else if (path.StartsWith(StringResources.Get(13942)) || path.StartsWith(StringResources.Get(13951)))
			{
				key = Registry.ClassesRoot;
				path = path.Substring(5);
			}
			else if (path.StartsWith(StringResources.Get(13986)) || path.StartsWith(StringResources.Get(13995)))
			{
				key = Registry.CurrentUser;
				path = path.Substring(5);
			}
			else if (path.StartsWith(StringResources.Get(14030)) || path.StartsWith(StringResources.Get(14037)))
			{
				key = Registry.Users;
				path = path.Substring(4);
			}
			else
			{
				throw new Exception(StringResources.Get(14058));
			}

			if (create)
			{
				// Opens an existing key with write access or creates it.
				key = key.CreateSubKey(path);
			}
			else
			{
				// Read-only, since this path only loads.
				key = key.OpenSubKey(path, false);
			}

			if (key == null)
			{
				throw new Exception(StringResources.Get(14234));
			}

			return true;
		}



		public string RegistryPath
		{
			get
			{
				if (_registryPath == null || _registryPath.Length == 0)
				{
					// An empty path is replaced by the key-derived default on first read and kept.
					_registryPath = GetDefaultRegistryPath();
				}
				return _registryPath;
			}
			set
			{
				_registryPath = value;
			}
		}



		public string IsolatedStorageKey
		{
			get
			{
				if (_isolatedStorageKey == null || _isolatedStorageKey.Length == 0)
				{
					// An empty key is replaced by the default on first read and kept.
					_isolatedStorageKey = GetDefaultIsolatedStorageKey();
				}
				return _isolatedStorageKey;
			}
			set
			{
				_isolatedStorageKey = value;
			}
		}



		private string GetDefaultIsolatedStorageKey()
		{
			try
			{
				// The same hash of the validation key that the default registry path embeds.
				string key = LicenseUtil.GetHashString(_validationKey);
				return key;
			}
			catch
			{
			}
			return string.Empty;
		}



		/// <summary>
		/// The key the license code is validated with.
		/// </summary>
		public string ValidationKey
		{
			get
			{
				return _validationKey;
			}
			set
			{
				// Null or empty is rejected before anything is reset, so the current state stays
				// intact.
				if (LicenseUtil.IsNullOrEmpty(value))
				{
					throw new ArgumentException(StringResources.Get(14402));
				}
				_status = LicenseStatus.NotEvaluated;
				_loadState = LicenseLoadState.Unknown;
				Dispose();
				_exceptions.Clear();
				try
				{
					if (value == null)
					{
						value = string.Empty;
					}
					// Trims, decodes Base64, then transforms the bytes by the process-wide flags:
					// XOR for the default flags, reversal for Reverse, none for extended Base64.
					value = value.Trim();
					byte[] key = Convert.FromBase64String(value);
					// An empty decode keeps the previous key text and bytes.
					if (!LicenseUtil.IsNullOrEmpty(key))
					{
						if (!IsExtendedBase64)
						{
							if (IsDefaultCryptoFlags)
							{
								LicenseUtil.XorBuffer(key);
							}
							else if (IsReverseCryptoFlags)
							{
								Array.Reverse(key);
							}
						}
						_validationKeyBytes = key;
						_validationKey = value;
					}
					// Applies the new key to any code already present; a failure restores
					// defaults.
					if (!EnsureParsed())
					{
						DefaultSettings();
					}
				}
				catch (Exception ex)
				{
					// A failed decode or parse clears the key bytes, so VerifyLicense reports a
					// missing key until a valid one is set.
					_validationKeyBytes = null;
					throw new Exception(StringResources.Get(14479), ex);
				}
			}
		}



		public virtual bool InitializeLicense(string witnessKey, string licenseData)
		{
			return InitializeLicense(witnessKey, licenseData, ValidationMode.Automatic);
		}



		public virtual bool InitializeLicense(string witnessKey, string licenseData, ValidationMode validationMode)
		{
			// The arguments go to a LicenseInitializer, whose Run result is returned.
			LicenseInitializer initializer = new LicenseInitializer(this);
			initializer.WitnessKey = witnessKey;
			initializer.LicenseData = licenseData;
			initializer.Mode = validationMode;
			return initializer.Run();
		}



		public virtual bool InitializeLicense(LicenseInitializer initializer)
		{
			return initializer.Run();
		}



		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateUsageData()
		{
			Usage.Update();
		}



		public bool IsUsageTracked()
		{
			EnsureParsed();
			// A license that did not load reports true.
			if (_loadState != LicenseLoadState.Valid)
			{
				return true;
			}
			return (_features & LicenseFeatures.UsageTracking) != 0;
		}



		public bool RequiresActivation()
		{
			// Reading Status runs the validation if it has not run yet.
			return (Status & LicenseStatus.ActivationRequired) != 0;
		}



		public MessageEncryption Encryption
		{
			get
			{
				return _encryption;
			}
			set
			{
				_encryption = value;
				_encryptionSet = true;
			}
		}



		public string EncryptMessage(string message)
		{
			// None passes the text through unchanged, and empty input gives empty text.
			if (_encryption == MessageEncryption.None)
			{
				return message;
			}
			if (LicenseUtil.IsNullOrEmpty(message))
			{
				return string.Empty;
			}
			byte[] data = Encoding.UTF8.GetBytes(message);
			// Encrypted mode prefixes the hash of the plain bytes to the ciphertext made with the
			// key bytes and returns Base64; any other mode scrambles the bytes in place.
			if (_encryption == MessageEncryption.Encrypted)
			{
				byte[] hash = LicenseCrypto.Hash(data, 32771u);
				byte[] encrypted = SymmetricCipher.Encrypt(data, _validationKeyBytes);
				byte[] combined = LicenseUtil.Concat(new byte[][] { hash, encrypted });
				return Convert.ToBase64String(combined);
			}
			LicenseUtil.Scramble(data);
			return Convert.ToBase64String(data);
		}



		public string DecryptMessage(string message)
		{
			if (_encryption == MessageEncryption.None)
			{
				return message;
			}
			if (LicenseUtil.IsNullOrEmpty(message))
			{
				return string.Empty;
			}
			string result = null;
			byte[] data = Convert.FromBase64String(message);
			// Reverses EncryptMessage: the first 16 bytes are the hash, the rest is decrypted with
			// the key bytes, and the hash of the result must match over 16 bytes or an exception
			// is thrown.
			if (_encryption == MessageEncryption.Encrypted)
			{
				byte[] hash;
				byte[] encrypted;
				LicenseUtil.Split(data, out hash, out encrypted, 16);
				byte[] decrypted = SymmetricCipher.Decrypt(encrypted, _validationKeyBytes);
				byte[] check = LicenseCrypto.Hash(decrypted, 32771u);
				if (LicenseUtil.AreEqual(hash, 0, check, 0, 16))
				{
					result = Encoding.UTF8.GetString(decrypted, 0, decrypted.Length);
				}
				else
				{
					throw new Exception(StringResources.Get(14621));
				}
				return result;
			}
			// Scrambling is applied again to recover the text.
			LicenseUtil.Scramble(data);
			return Encoding.UTF8.GetString(data, 0, data.Length);
		}



		/// <summary>
		/// Removes two resource-defined separator strings, then requires exactly SerialCodeLength
		/// characters that FromSerialString can decode.
		/// </summary>
		internal static bool IsSerialCodeInternal(string code)
		{
			if (code == null)
			{
				return false;
			}
			code = code.Replace(StringResources.Get(9465), string.Empty);
			code = code.Replace(StringResources.Get(14692), string.Empty);
			if (code.Length != SerialCodeLength)
			{
				return false;
			}
			byte[] data = LicenseUtil.FromSerialString(code);
			if (data == null)
			{
				return false;
			}
			return true;
		}



		public static bool IsSerialCode(string code)
		{
			return IsSerialCodeInternal(code);
		}



		/// <summary>
		/// Matches when any bit of edition is set in the license edition or, with
		/// greaterThanEqualTo, when the license edition is numerically larger; if the license holds
		/// 4 and edition is 2, the bit test fails but 4 &gt; 2 passes. None matches nothing.
		/// Editable licenses skip parsing.
		/// </summary>
		public bool IsValidFor(LicenseEditions edition, bool greaterThanEqualTo)
		{
			if (!_editable)
			{
				if (!EnsureParsed())
				{
					return false;
				}
			}
			if (_edition == LicenseEditions.None)
			{
				return false;
			}
			return (_edition & edition) != 0 || greaterThanEqualTo && _edition > edition;
		}



		public bool IsValidFor(int validateFor)
		{
			return IsValidFor(validateFor, false);
		}



		/// <summary>
		/// Feature number n tests bit (n-1) mod 8 of byte (n-1) / 8; 10 tests bit 1 of byte 1.
		/// Numbers past the array give false.
		/// </summary>
		public bool IsValidFor(int validateFor, bool greaterThanEqualTo)
		{
			if (!_editable)
			{
				if (!EnsureParsed())
				{
					return false;
				}
			}

			if (_featureBits == null)
			{
				return false;
			}

			try
			{
				// Parse the array.
				validateFor--;
				int byteToUse = validateFor / 8;
				int bitToCheck = validateFor % 8;

				if (byteToUse >= _featureBits.Length)
				{
					return false;
				}

				// Now we can test.
				bool exists = (_featureBits[byteToUse] & (1 << bitToCheck)) > 0;
				if (exists)
				{
					return exists;
				}

				if (greaterThanEqualTo)
				{
					// Otherwise try to see if any bits are higher
					int inner = 1 << bitToCheck;
					// A byte value above 1 << bit must have a higher bit set, because the lower
					// bits add up to less; later bytes with any bit set also count.
					if (_featureBits[byteToUse] > inner)
					{
						return true;
					}

					// Otherwise loop through and find out if any bit is set.
					for (int i = byteToUse + 1; i < _featureBits.Length; i++)
					{
						if (_featureBits[i] != 0)
						{
							return true;
						}
					}
				}
			}
			catch
			{
			}

			return false;
		}



		/// <summary>
		/// serial is required and null userData is sent as empty; a non-empty decrypted answer
		/// becomes the license code.
		/// </summary>
		public bool RequestLicense(string serial, string userData)
		{
			if (serial == null)
			{
				throw new ArgumentNullException(StringResources.Get(14695));
			}
			if (userData == null)
			{
				userData = string.Empty;
			}
			bool retval = false;
			try
			{
				string[] names = { StringResources.Get(14695), StringResources.Get(12421), StringResources.Get(12097), StringResources.Get(12132) };
				string[] values = { EncryptMessage(serial), EncryptMessage(userData), GetLocalMachineCodeAsString(), _serviceToken };
				string response = CallService(StringResources.Get(14718), names, values);
				response = DecryptMessage(response);
				if (response != null)
				{
					if (response.Length > 0)
					{
						LicenseCode = response;
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}
			return retval;
		}



		/// <summary>
		/// Returns the decrypted answer as it is, or null after an error stored under NotEvaluated.
		/// </summary>
		public string QueryService(string serial)
		{
			if (serial == null)
			{
				throw new ArgumentNullException(StringResources.Get(14695));
			}
			try
			{
				string[] names = { StringResources.Get(14695), StringResources.Get(12132) };
				string[] values = { EncryptMessage(serial), _serviceToken };
				string response = CallService(StringResources.Get(14761), names, values);
				return DecryptMessage(response);
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}
			return null;
		}



		[Obsolete("Use the UpdateLicense method instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool GetUpdatedLicense(string userData)
		{
			if (userData == null)
			{
				userData = string.Empty;
			}
			bool retval = false;
			try
			{
				string[] names = { StringResources.Get(12074), StringResources.Get(12421), StringResources.Get(12097), StringResources.Get(12132) };
				string[] values = { EncryptMessage(_licenseCode), EncryptMessage(userData), GetLocalMachineCodeAsString(), _serviceToken };
				string response = CallService(StringResources.Get(14802), names, values);
				response = DecryptMessage(response);
				if (response != null)
				{
					if (response.Length > 0)
					{
						LicenseCode = response;
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}
			return retval;
		}



		/// <summary>
		/// Sends the current code and user data; returns true only when the service answers with a
		/// different non-empty code, which is then assigned.
		/// </summary>
		public bool UpdateLicense(string userData)
		{
			if (userData == null)
			{
				userData = string.Empty;
			}
			bool retval = false;
			try
			{
				string[] names = { StringResources.Get(12074), StringResources.Get(12421), StringResources.Get(12097), StringResources.Get(12132) };
				string[] values = { EncryptMessage(_licenseCode), EncryptMessage(userData), GetLocalMachineCodeAsString(), _serviceToken };
				string response = CallService(StringResources.Get(14827), names, values);
				response = DecryptMessage(response);
				if (response != null)
				{
					if (response.Length > 0)
					{
						if (_licenseCode != response)
						{
							LicenseCode = response;
							return true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}
			return retval;
		}



		public string ToBase64(byte[] data)
		{
			return Convert.ToBase64String(data);
		}



		public byte[] FromBase64(string text)
		{
			return Convert.FromBase64String(text);
		}



		public string ToSerialString(byte[] data)
		{
			return LicenseUtil.ToSerialString(data);
		}



		public byte[] FromSerialString(string text)
		{
			return LicenseUtil.FromSerialString(text);
		}



		public string Base64ToSerial(string text)
		{
			// Returns null when the text is not valid Base64 or the conversion fails.
			string result = null;
			try
			{
				byte[] data = Convert.FromBase64String(text);
				if (data != null)
				{
					result = LicenseUtil.ToSerialString(data);
				}
			}
			catch
			{
			}
			return result;
		}



		public string SerialToBase64(string text)
		{
			// Returns null when the text cannot be decoded.
			string result = null;
			try
			{
				byte[] data = LicenseUtil.FromSerialString(text);
				if (data != null)
				{
					result = Convert.ToBase64String(data);
				}
			}
			catch
			{
			}
			return result;
		}



		[ComVisible(false)]
		public Hashtable ParseEntryString(string separator)
		{
			// Parses the license's own user data.
			EnsureParsed();
			return ParseEntryString(_userData, separator);
		}



		/// <summary>
		/// Returns the value of a key=value entry in the data.
		/// </summary>
		public static string GetValue(string data, string key, string separator)
		{
			// Searches for separator + key in the data with a separator prepended, so the first
			// entry is found like the others; the value runs to the next separator or the end. For
			// "a=1;b=2", key "b" and ";" the search ";b" is found at 4, '=' follows and "2" is
			// returned.
			if (data == null || data == "")
			{
				return null;
			}
			if (separator == null || separator == "")
			{
				return null;
			}
			if (key == null || key == "")
			{
				return null;
			}

			string search = separator + key;
			string value = separator + data;

			int position = 0;
			while (position < value.Length)
			{
				position = value.IndexOf(search, position);
				if (position == -1)
				{
					return null;
				}

				position += search.Length;
				// A match that is only the start of a longer key, such as "b" in "bb=3", is
				// skipped and the search continues.
				if (value[position] != '=')
				{
					position++;
				}
				else
				{
					// Skip the separator
					position++;

					// Find the next separator, and if we don't find one,
					// then it's the end of a string
					int nextSep = value.IndexOf(separator, position);
					if (nextSep == -1)
					{
						return value.Substring(position);
					}
					return value.Substring(position, nextSep - position);
				}
			}
			return null;
		}



		public string GetUserDataValue(string key, string separator)
		{
			return GetValue(_userData, key, separator);
		}



		/// <summary>
		/// Splits on the separator and keeps entries containing '=', split at the first one, so
		/// "b=x=y" gives key "b" and value "x=y"; a later duplicate key replaces the earlier one,
		/// and any exception gives null.
		/// </summary>
		public static Hashtable ParseEntryString(string entryString, string separator)
		{
			try
			{
				Hashtable hash = new Hashtable();

				if (LicenseUtil.IsNullOrEmpty(entryString))
				{
					return hash;
				}

				string[] entries = LicenseUtil.Split(entryString, new string[] { separator });

				foreach (string entry in entries)
				{
					int i = entry.IndexOf('=');
					if (i >= 0)
					{
						string key = entry.Substring(0, i);
						string value = entry.Substring(i + 1);

						hash[key] = value;
					}
				}

				return hash;
			}
			catch
			{
				return null;
			}
		}



		public void ResetUsageData()
		{
			EnsureParsed();
			// Does nothing when the license does not track usage.
			if ((_features & LicenseFeatures.UsageTracking) != 0)
			{
				Usage.Reset();
			}
		}



		[Obsolete("Instead, validate the license using the CryptoLicense.Status property and check for a status code of LicenseStatus.EvaluationTampered")]
		public bool IsEvaluationTampered()
		{
			EnsureParsed();
			if ((_features & LicenseFeatures.UsageTracking) != 0)
			{
				return Usage.IsTampered;
			}
			return false;
		}



		public bool CheckLicenseOnServer()
		{
			// Starts as true, so an unreachable service or an empty answer leaves the license
			// considered valid; only a decrypted false returns false.
			bool retval = true;
			try
			{
				string[] names = { StringResources.Get(12074), StringResources.Get(12132) };
				string[] values = { EncryptMessage(_licenseCode), _serviceToken };
				string response = CallService(StringResources.Get(14854), names, values);
				if (!LicenseUtil.IsNullOrEmpty(response))
				{
					response = DecryptMessage(response);
					if (!LicenseUtil.IsNullOrEmpty(response))
					{
						retval = bool.Parse(response);
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}
			return retval;
		}



		public int GetActivatedCount()
		{
			// int.MaxValue means no count could be obtained.
			int retval = int.MaxValue;
			try
			{
				string[] names = { StringResources.Get(12074), StringResources.Get(12097), StringResources.Get(12132) };
				string[] values = { EncryptMessage(GetLicenseIdentity()), Convert.ToBase64String(GetLocalMachineCode()), _serviceToken };
				string response = CallService(StringResources.Get(14889), names, values);
				if (!LicenseUtil.IsNullOrEmpty(response))
				{
					response = DecryptMessage(response);
					if (!LicenseUtil.IsNullOrEmpty(response))
					{
						retval = int.Parse(response);
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}
			return retval;
		}



		public int GetRemainingActivations()
		{
			// int.MaxValue means no number could be obtained.
			int retval = int.MaxValue;
			try
			{
				string[] names = { StringResources.Get(12074), StringResources.Get(12097), StringResources.Get(12132) };
				string[] values = { EncryptMessage(GetLicenseIdentity()), Convert.ToBase64String(GetLocalMachineCode()), _serviceToken };
				string response = CallService(StringResources.Get(14940), names, values);
				if (!LicenseUtil.IsNullOrEmpty(response))
				{
					response = DecryptMessage(response);
					if (!LicenseUtil.IsNullOrEmpty(response))
					{
						retval = int.Parse(response);
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}
			return retval;
		}



		public bool IsActivated()
		{
			bool retval = false;
			try
			{
				string[] names = { StringResources.Get(12074), StringResources.Get(12097), StringResources.Get(12132) };
				string[] values = { EncryptMessage(GetLicenseIdentity()), Convert.ToBase64String(GetLocalMachineCode()), _serviceToken };
				string response = CallService(StringResources.Get(14995), names, values);
				if (!LicenseUtil.IsNullOrEmpty(response))
				{
					response = DecryptMessage(response);
					if (!LicenseUtil.IsNullOrEmpty(response))
					{
						retval = bool.Parse(response);
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}
			return retval;
		}



		/// <summary>
		/// Returns the raw answer without decryption, or null after an error stored under
		/// Deactivated.
		/// </summary>
		public string PingService()
		{
			try
			{
				EnsureParsed();
				string[] names = { StringResources.Get(12132) };
				string[] values = { _serviceToken };
				string response = CallService(StringResources.Get(15032), names, values);
				if (!LicenseUtil.IsNullOrEmpty(response))
				{
					return response;
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.Deactivated] = ex;
			}
			return null;
		}



		/// <summary>
		/// Deactivates the license at the license service and returns the deactivation code.
		/// </summary>
		public string Deactivate()
		{
			// Requires a loaded license, creates the local deactivation marker first, then asks
			// the service; a true answer yields a deactivation code, and any other outcome removes
			// the marker again and returns null.
			bool deactivated = false;
			try
			{
				ValidateCompiledLicenseOtherwiseThrowException();
				if (CreateDeactivationMarker())
				{
					string[] names = { StringResources.Get(12074), StringResources.Get(12097), StringResources.Get(12132) };
					string[] values = { EncryptMessage(GetLicenseIdentity()), Convert.ToBase64String(GetLocalMachineCode()), _serviceToken };
					string response = CallService(StringResources.Get(12387), names, values);
					if (!LicenseUtil.IsNullOrEmpty(response))
					{
						response = DecryptMessage(response);
						if (!LicenseUtil.IsNullOrEmpty(response))
						{
							deactivated = bool.Parse(response);
						}
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.Deactivated] = ex;
			}
			if (deactivated)
			{
				return GenerateDeactivationCode();
			}
			DeleteDeactivationMarker();
			return null;
		}



		/// <summary>
		/// Throws the load exception if the license was not loaded.
		/// </summary>
		private void ValidateCompiledLicenseOtherwiseThrowException()
		{
			// Rethrows the stored parse exception when there is one, otherwise a generic one.
			if (!EnsureParsed())
			{
				Exception ex = GetException(LicenseStatus.InvalidLicense);
				if (ex != null)
				{
					throw ex;
				}
				throw new Exception(StringResources.Get(15113));
			}
		}



		/// <summary>
		/// Marks the license deactivated locally and returns the code without contacting the
		/// service.
		/// </summary>
		public string DeactivateOffline()
		{
			try
			{
				ValidateCompiledLicenseOtherwiseThrowException();
				if (CreateDeactivationMarker())
				{
					return GenerateDeactivationCode();
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.Deactivated] = ex;
			}
			return null;
		}



		/// <summary>
		/// Prefixes the raw data with a shortened hash of raw data plus key bytes, converts it to
		/// serial text and inserts a resource separator every 5 characters; LoadFromSerial reads
		/// the hash back as the first eight bytes.
		/// </summary>
		internal string GenerateDeactivationCode()
		{
			try
			{
				byte[] hash = LicenseCrypto.Hash(new byte[][] { _rawData, _validationKeyBytes }, 32771u);
				hash = LicenseUtil.ShortenHash(hash);
				byte[] data = LicenseUtil.Concat(new byte[][] { hash, _rawData });
				string code = LicenseUtil.ToSerialString(data);
				code = LicenseUtil.InsertSeparators(code, StringResources.Get(9465), 5, false);
				return code;
			}
			catch
			{
				return null;
			}
		}



		/// <summary>
		/// Splits off an eight-byte hash, recomputes it over payload and key bytes, and on a match
		/// parses the payload directly, leaving the license loaded and valid with an empty code; a
		/// mismatch, short data or any error returns false.
		/// </summary>
		internal bool LoadFromSerial(string serial)
		{
			try
			{
				byte[] data = LicenseUtil.FromSerialString(serial);
				byte[] hash = new byte[8];
				Buffer.BlockCopy(data, 0, hash, 0, 8);
				byte[] payload = new byte[data.Length - 8];
				Buffer.BlockCopy(data, 8, payload, 0, payload.Length);
				byte[] check = LicenseCrypto.Hash(new byte[][] { payload, _validationKeyBytes }, 32771u);
				check = LicenseUtil.ShortenHash(check);
				if (!LicenseUtil.AreEqual(hash, 0, check, 0, hash.Length))
				{
					return false;
				}
				ParseLicenseData(payload);
				_licenseCode = string.Empty;
				_status = LicenseStatus.Valid;
				_loadState = LicenseLoadState.Valid;
				return true;
			}
			catch
			{
				return false;
			}
		}



		public string GetHash(string text)
		{
			return LicenseUtil.GetHashString(_licenseCode + text);
		}



		private void EnsureMarkerName()
		{
			if (_markerName == null)
			{
				// Derived once per code and cached until the code changes.
				_markerName = LicenseUtil.GetKeyName(_licenseCode, true);
			}
		}



		internal bool IsDeactivationMarkerPresent()
		{
			try
			{
				EnsureMarkerName();
				return MarkerExists(_markerName);
			}
			catch
			{
			}
			return false;
		}



		/// <summary>
		/// Checks under the classes root first and the current user second; either key existing
		/// counts.
		/// </summary>
		public virtual bool MarkerExists(string name)
		{
			try
			{
				RegistryKey key = Registry.ClassesRoot.OpenSubKey(StringResources.Get(15214) + name);
				if (key != null)
				{
					key.Close();
					return true;
				}
			}
			catch
			{
			}
			try
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey(StringResources.Get(15227) + name);
				if (key != null)
				{
					key.Close();
					return true;
				}
			}
			catch
			{
			}
			return false;
		}



		internal bool CreateDeactivationMarker()
		{
			EnsureMarkerName();
			return CreateMarker(_markerName);
		}



		/// <summary>
		/// Tries the classes root first, then the current user; only an error in the second attempt
		/// is reported, as an exception.
		/// </summary>
		public virtual bool CreateMarker(string name)
		{
			try
			{
				RegistryKey key = Registry.ClassesRoot.CreateSubKey(StringResources.Get(15214) + name);
				if (key != null)
				{
					key.Close();
					return true;
				}
			}
			catch
			{
			}
			try
			{
				RegistryKey key = Registry.CurrentUser.CreateSubKey(StringResources.Get(15227) + name);
				if (key != null)
				{
					key.Close();
					return true;
				}
			}
			catch (Exception ex)
			{
				throw new Exception(StringResources.Get(15274) + ex.Message);
			}
			return false;
		}



		public bool DeleteDeactivationMarker()
		{
			try
			{
				EnsureMarkerName();
				return DeleteMarker(_markerName);
			}
			catch
			{
			}
			return false;
		}



		/// <summary>
		/// Tries both locations; DeleteSubKey with false ignores a missing key, so true means at
		/// least one deletion ran without an error.
		/// </summary>
		public virtual bool DeleteMarker(string name)
		{
			bool classesRootDeleted = false;
			bool currentUserDeleted = false;
			try
			{
				Registry.ClassesRoot.DeleteSubKey(StringResources.Get(15214) + name, false);
				classesRootDeleted = true;
			}
			catch
			{
			}
			try
			{
				Registry.CurrentUser.DeleteSubKey(StringResources.Get(15227) + name, false);
				currentUserDeleted = true;
			}
			catch
			{
			}
			if (!classesRootDeleted)
			{
				return currentUserDeleted;
			}
			return true;
		}



		/// <summary>
		/// Returns the exception from a test call, or null when it succeeded.
		/// </summary>
		public Exception TestConnection()
		{
			Exception result = null;
			try
			{
				string[] names = { StringResources.Get(12132) };
				string[] values = { _serviceToken };
				CallService(StringResources.Get(15353), names, values);
			}
			catch (Exception ex)
			{
				result = ex;
			}
			return result;
		}



		public bool IsRegisteredOnServer()
		{
			// A decrypted true or false from the service; errors and empty answers give false.
			try
			{
				string[] names = { StringResources.Get(12074), StringResources.Get(12097), StringResources.Get(12132) };
				string[] values = { EncryptMessage(_licenseCode), Convert.ToBase64String(GetLocalMachineCode()), _serviceToken };
				string response = CallService(StringResources.Get(15390), names, values);
				if (!LicenseUtil.IsNullOrEmpty(response))
				{
					response = DecryptMessage(response);
					if (!LicenseUtil.IsNullOrEmpty(response))
					{
						return bool.Parse(response);
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}
			return false;
		}



		public bool IsDisabledOnServer()
		{
			try
			{
				string[] names = { StringResources.Get(12074), StringResources.Get(12097), StringResources.Get(12132) };
				string[] values = { EncryptMessage(_licenseCode), Convert.ToBase64String(GetLocalMachineCode()), _serviceToken };
				string response = CallService(StringResources.Get(15417), names, values);
				if (!LicenseUtil.IsNullOrEmpty(response))
				{
					response = DecryptMessage(response);
					if (!LicenseUtil.IsNullOrEmpty(response))
					{
						return bool.Parse(response);
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.NotEvaluated] = ex;
			}
			return false;
		}



		/// <summary>
		/// The service answers with a Windows file time; the check passes within four hours of the
		/// local clock either way, so 3.5 hours ahead passes and 4.5 hours behind fails.
		/// </summary>
		private bool VerifyServerTime()
		{
			try
			{
				string[] names = { StringResources.Get(12132) };
				string[] values = { _serviceToken };
				string response = CallService(StringResources.Get(15446), names, values);
				if (!LicenseUtil.IsNullOrEmpty(response))
				{
					response = DecryptMessage(response);
					if (!LicenseUtil.IsNullOrEmpty(response))
					{
						long fileTime = long.Parse(response);
						DateTime serverTime = DateTime.FromFileTime(fileTime);
						DateTime localTime = DateTime.Now;
						TimeSpan difference = serverTime - localTime;
						if (Math.Abs(difference.TotalHours) <= 4d)
						{
							return true;
						}
						throw new Exception(string.Format(StringResources.Get(15473), localTime, serverTime));
					}
				}
			}
			catch (Exception ex)
			{
				_exceptions[LicenseStatus.ServerTimeMismatch] = ex;
			}
			return false;
		}



		public string ServiceToken
		{
			get
			{
				return _serviceToken;
			}
			set
			{
				_serviceToken = value;
				if (_serviceToken == null)
				{
					_serviceToken = string.Empty;
				}
			}
		}



		/// <summary>
		/// A handled UsageDataLoading event supplies the bytes; otherwise the default value of a
		/// registry key derived from the code is read, and anything other than a byte array gives
		/// null.
		/// </summary>
		protected internal virtual byte[] LoadUsageData()
		{
			if (UsageDataLoading != null)
			{
				UsageDataEventArgs args = new UsageDataEventArgs(null);
				UsageDataLoading(this, args);
				if (args.Handled)
				{
					return args.Data;
				}
			}
			using (RegistryKey key = OpenUsageDataKey(false))
			{
				if (key != null)
				{
					object value = key.GetValue(null);
					return value as byte[];
				}
			}
			return null;
		}



		/// <summary>
		/// A handled UsageDataSaving event takes the bytes instead of the registry.
		/// </summary>
		protected internal virtual void SaveUsageData(byte[] data)
		{
			if (UsageDataSaving != null)
			{
				UsageDataEventArgs args = new UsageDataEventArgs(data);
				UsageDataSaving(this, args);
				if (args.Handled)
				{
					return;
				}
			}
			using (RegistryKey key = OpenUsageDataKey(true))
			{
				if (key != null)
				{
					key.SetValue(null, data);
				}
			}
		}



		/// <summary>
		/// The key name hashes the code with a resource suffix, so usage and extension data of the
		/// same code use different keys; the classes root is tried before the current user.
		/// </summary>
		private RegistryKey OpenUsageDataKey(bool create)
		{
			string name = LicenseUtil.GetHashString(_licenseCode + StringResources.Get(15568));
			RegistryKey key = null;
			try
			{
				if (create)
				{
					key = Registry.ClassesRoot.CreateSubKey(StringResources.Get(15214) + name + StringResources.Get(13703));
				}
				else
				{
					key = Registry.ClassesRoot.OpenSubKey(StringResources.Get(15214) + name + StringResources.Get(13703), false);
				}
			}
			catch
			{
			}
			if (key == null)
			{
				try
				{
					if (create)
					{
						key = Registry.CurrentUser.CreateSubKey(StringResources.Get(15227) + name + StringResources.Get(13703));
					}
					else
					{
						key = Registry.CurrentUser.OpenSubKey(StringResources.Get(15227) + name + StringResources.Get(13703), false);
					}
				}
				catch
				{
				}
			}
			return key;
		}



		/// <summary>
		/// Same pattern as LoadUsageData, with the extension data events and key.
		/// </summary>
		protected internal virtual byte[] LoadExtensionData()
		{
			if (ExtensionDataLoading != null)
			{
				ExtensionDataEventArgs args = new ExtensionDataEventArgs(null);
				ExtensionDataLoading(this, args);
				if (args.Handled)
				{
					return args.Data;
				}
			}
			using (RegistryKey key = OpenExtensionDataKey(false))
			{
				if (key != null)
				{
					object value = key.GetValue(null);
					return value as byte[];
				}
			}
			return null;
		}



		protected internal virtual void SaveExtensionData(byte[] data)
		{
			if (ExtensionDataSaving != null)
			{
				ExtensionDataEventArgs args = new ExtensionDataEventArgs(data);
				ExtensionDataSaving(this, args);
				if (args.Handled)
				{
					return;
				}
			}
			using (RegistryKey key = OpenExtensionDataKey(true))
			{
				if (key != null)
				{
					key.SetValue(null, data);
				}
			}
		}



		/// <summary>
		/// Named from the hash of the code alone; the classes root is tried first.
		/// </summary>
		private RegistryKey OpenExtensionDataKey(bool create)
		{
			string name = LicenseUtil.GetHashString(_licenseCode);
			RegistryKey key = null;
			try
			{
				if (create)
				{
					key = Registry.ClassesRoot.CreateSubKey(StringResources.Get(15214) + name + StringResources.Get(13703));
				}
				else
				{
					key = Registry.ClassesRoot.OpenSubKey(StringResources.Get(15214) + name + StringResources.Get(13703), false);
				}
			}
			catch
			{
			}
			if (key == null)
			{
				if (create)
				{
					key = Registry.CurrentUser.CreateSubKey(StringResources.Get(15227) + name + StringResources.Get(13703));
				}
				else
				{
					key = Registry.CurrentUser.OpenSubKey(StringResources.Get(15227) + name + StringResources.Get(13703), false);
				}
			}
			return key;
		}



		public string Domains
		{
			get
			{
				EnsureParsed();
				return _domains;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_domains = value;
				if (_domains != null)
				{
					if (_domains.Length > 0)
					{
						_features |= LicenseFeatures.Domains;
						return;
					}
				}
				_features &= ~LicenseFeatures.Domains;
			}
		}



		public bool HasDomains
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.Domains) != 0;
			}
		}



		public string AdditionalInfo
		{
			get
			{
				EnsureParsed();
				return _additionalInfo;
			}
		}



		public bool IncludeAdditionalInfo
		{
			get
			{
				EnsureParsed();
				return (_options & LicenseOptions.AdditionalInfo) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value)
				{
					_options |= LicenseOptions.AdditionalInfo;
					return;
				}
				_options &= ~LicenseOptions.AdditionalInfo;
			}
		}



		public bool DateRollbackCheck
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.DateRollbackCheck) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value)
				{
					_features |= LicenseFeatures.DateRollbackCheck;
					return;
				}
				_features &= ~LicenseFeatures.DateRollbackCheck;
			}
		}



		public bool ServerTimeCheck
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.ServerTimeCheck) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value)
				{
					_features |= LicenseFeatures.ServerTimeCheck;
					return;
				}
				_features &= ~LicenseFeatures.ServerTimeCheck;
			}
		}



		[ComVisible(false)]
		public bool RequireExtendedCheck
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.ExtendedCheck) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (!value)
				{
					_features &= ~LicenseFeatures.ExtendedCheck;
					return;
				}
				_features |= LicenseFeatures.ExtendedCheck;
			}
		}



		/// <summary>
		/// Adds custom data to the usage data.
		/// </summary>
		public void AddCustomData(string key, string data)
		{
			// Stores the entry in the usage data and saves at once.
			if (key == null)
			{
				throw new ArgumentNullException(StringResources.Get(4050));
			}
			Usage.CustomData[key] = data;
			Usage.Save();
		}



		/// <summary>
		/// Indexed Accessor to custom data.
		/// </summary>
		public bool TryGetCustomData(string key, out string data)
		{
			if (key == null)
			{
				throw new ArgumentNullException(StringResources.Get(4050));
			}
			// Set to null first so the out parameter has a value when the key is missing.
			data = null;
			if (Usage.CustomData.ContainsKey(key))
			{
				data = Usage.CustomData[key] as string;
				return true;
			}
			return false;
		}



		/// <summary>
		/// Removes a certain custom data entry.
		/// </summary>
		public void RemoveCustomData(string key)
		{
			if (key == null)
			{
				throw new ArgumentNullException(StringResources.Get(4050));
			}
			Usage.CustomData.Remove(key);
			Usage.Save();
		}



		/// <summary>
		/// Removes all custom data.
		/// </summary>
		public void ClearAllCustomData()
		{
			// Clears all entries and saves at once.
			Usage.CustomData.Clear();
			Usage.Save();
		}



		internal void OnHeartbeatCompleted(HeartbeatEventArgs args)
		{
			if (HeartbeatCompleted != null)
			{
				HeartbeatCompleted(this, args);
			}
		}



		public int HeartbeatInterval
		{
			get
			{
				EnsureParsed();
				return _heartbeatInterval;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value <= 0 && value > 35790)
				{
					throw new ArgumentOutOfRangeException(StringResources.Get(15581), StringResources.Get(15592));
				}
				_heartbeatInterval = value;
				// Zero turns the heartbeat off and clears its bit.
				if (_heartbeatInterval == 0)
				{
					_features &= ~LicenseFeatures.FloatingHeartbeat;
					return;
				}
				_features |= LicenseFeatures.FloatingHeartbeat;
			}
		}



		public bool HasHeartbeat
		{
			get
			{
				EnsureParsed();
				return (_features & LicenseFeatures.FloatingHeartbeat) != 0;
			}
		}



		/// <summary>
		/// Signals the worker and waits for it to end before dropping the references; the wait ends
		/// within one interval at most since the worker checks the event between checks.
		/// </summary>
		private void StopHeartbeat()
		{
			if (_heartbeatStopEvent != null)
			{
				_heartbeatStopEvent.Set();
				_heartbeatThread.Join();
				_heartbeatStopEvent = null;
				_heartbeatThread = null;
			}
		}



		/// <summary>
		/// Loops until the stop event is set, waiting the interval minus up to 10% random jitter
		/// before each activation check; an interval of 10 minutes waits between 540,000 and
		/// 599,999 ms.
		/// </summary>
		private void HeartbeatWorker()
		{
			HeartbeatEventArgs args = new HeartbeatEventArgs();
			int interval = _heartbeatInterval * 1000;
			interval *= 60;
			Random random = new Random(DateTime.Now.Millisecond);

			// calculate 10% difference here
			int variance = interval / 10;
			args.LastFailureTime = DateTime.Now;
			args.LastSuccessTime = DateTime.Now;
			HeartbeatResult lastResult = _heartbeatInitialResult;
			while (true)
			{
				try
				{
					int timeout = interval + random.Next(-variance, 0);
					if (_heartbeatStopEvent.WaitOne(timeout, false))
					{
						break;
					}
					if (!CheckActivationWithServer())
					{
						throw new Exception(StringResources.Get(15711));
					}
					args.Error = null;
					args.Result = HeartbeatResult.Succeeded;
					args.LastSuccessTime = DateTime.Now;
				}
				catch (Exception ex)
				{
					args.Error = ex;
					args.Result = HeartbeatResult.Failed;
					args.LastFailureTime = DateTime.Now;
				}
				try
				{
					// Reports every failure, and a success only after a different previous result,
					// starting from the initial one.
					if (lastResult != args.Result || args.Result == HeartbeatResult.Failed)
					{
						lastResult = args.Result;
						OnHeartbeatCompleted(args);
					}
				}
				catch
				{
				}
			}
		}



		public bool DetectDebugger
		{
			get
			{
				EnsureParsed();
				return (_options & LicenseOptions.DebuggerCheck) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value)
				{
					_options |= LicenseOptions.DebuggerCheck;
					return;
				}
				_options &= ~LicenseOptions.DebuggerCheck;
			}
		}



		/// <summary>
		/// wait is false only when called from the watcher thread, which cannot join itself.
		/// </summary>
		private void StopEndDateWatcher(bool wait)
		{
			if (_endDateStopEvent != null)
			{
				_endDateStopEvent.Set();
				if (wait)
				{
					_endDateThread.Join();
				}
				// The event is closed after signalling, so the watcher must not wait on it again
				// after a stop.
				_endDateStopEvent.Close();
				_endDateStopEvent = null;
				_endDateThread = null;
			}
		}



		internal void OnEndDateReached()
		{
			if (EndDateReached != null)
			{
				EndDateReached(this, EventArgs.Empty);
			}
		}



		/// <summary>
		/// Resets and validates again with _revalidating set, which makes ValidateLicense contact
		/// the activation service even when an end date is ahead.
		/// </summary>
		public LicenseStatus Revalidate()
		{
			_revalidating = true;
			try
			{
				ResetStatus();
				return Status;
			}
			finally
			{
				_revalidating = false;
			}
		}



		/// <summary>
		/// Disposes with _releasing set so a leased floating license is returned to the service;
		/// Dispose stores its own errors, so this normally returns true.
		/// </summary>
		public bool ReleaseLicense()
		{
			_releasing = true;
			try
			{
				try
				{
					Dispose();
					return true;
				}
				catch (Exception ex)
				{
					_exceptions[LicenseStatus.NotEvaluated] = ex;
				}
			}
			finally
			{
				_releasing = false;
			}
			return false;
		}



		/// <summary>
		/// Checks once a minute, or sooner when the end date is under a minute away; with 20
		/// seconds left it waits 20,000 ms. Errors are swallowed and the loop continues.
		/// </summary>
		private void EndDateWatcher()
		{
			while (true)
			{
				try
				{
					int timeout = 1000;
					timeout *= 60;
					if (IsPastEndDate())
					{
						// Stops itself with wait false and clears the event first, so the Dispose
						// reached through ResetStatus finds nothing to join; EndDateReached is
						// then raised on this thread.
						StopEndDateWatcher(false);
						ResetStatus();
						OnEndDateReached();
						break;
					}
					TimeSpan remaining = _endDate - DateTime.Now;
					if (remaining.TotalMilliseconds < timeout)
					{
						timeout = (int)remaining.TotalMilliseconds;
					}
					if (_endDateStopEvent.WaitOne(timeout, false))
					{
						break;
					}
				}
				catch (Exception)
				{
				}
			}
		}



		public DateTime EndDate
		{
			get
			{
				EnsureParsed();
				return _endDate;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				_endDate = value;
				if (_endDate < DateTime.MaxValue)
				{
					_options |= LicenseOptions.EndDate;
					return;
				}
				_options &= ~LicenseOptions.EndDate;
			}
		}



		public bool HasEndDate
		{
			get
			{
				EnsureParsed();
				return (_options & LicenseOptions.EndDate) != 0;
			}
		}



		internal bool ActivationPeriodCheck
		{
			get
			{
				EnsureParsed();
				return (_options & LicenseOptions.ActivationPeriod) != 0;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value)
				{
					_options |= LicenseOptions.ActivationPeriod;
					return;
				}
				_options &= ~LicenseOptions.ActivationPeriod;
			}
		}



		internal bool IsPastEndDate()
		{
			// Compared in local time; a license without an end date holds MaxValue and is never
			// past it.
			return EndDate < DateTime.Now;
		}



		public byte[] ActivatedMachineCode
		{
			get
			{
				EnsureParsed();
				return _activatedMachineCode;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value == null || value.Length == 0)
				{
					_activatedMachineCode = null;
					_options &= ~LicenseOptions.ActivatedMachineCode;
					return;
				}
				_activatedMachineCode = value;
				_options |= LicenseOptions.ActivatedMachineCode;
			}
		}



		public string ActivatedMachineCodeString
		{
			get
			{
				EnsureParsed();
				if (HasActivatedMachineCode)
				{
					return Convert.ToBase64String(_activatedMachineCode);
				}
				return string.Empty;
			}
			set
			{
				if (!_editable)
				{
					throw new InvalidOperationException(StringResources.Get(10001));
				}
				if (value == null || value.Length == 0)
				{
					return;
				}
				byte[] code = Convert.FromBase64String(value);
				ActivatedMachineCode = code;
			}
		}



		public bool HasActivatedMachineCode
		{
			get
			{
				EnsureParsed();
				return (_options & LicenseOptions.ActivatedMachineCode) != 0;
			}
		}



		/// <summary>
		/// Compares the local machine code with the activated one byte by byte; a null activated
		/// code throws and the catch returns false.
		/// </summary>
		public virtual bool IsActivatedMachine()
		{
			try
			{
				byte[] code = GetLocalMachineCode();
				if (_activatedMachineCode.Length != code.Length)
				{
					return false;
				}
				for (int i = 0; i < _activatedMachineCode.Length; i++)
				{
					if (code[i] != _activatedMachineCode[i])
					{
						return false;
					}
				}
				return true;
			}
			catch
			{
				return false;
			}
		}



		/// <summary>
		/// Returns a text listing every status flag that is set with its reason.
		/// </summary>
		public string GetStatusText()
		{
			// Walks every single-bit value from 1 to 2^26 and, for each flag set in Status,
			// appends its name, a resource separator and the stored exception message or a
			// resource default text; the first read of Status runs the validation.
			StringBuilder b = new StringBuilder();
			for (int flag = 1; flag <= 67108864; flag *= 2)
			{
				if ((flag & (int)Status) != 0)
				{
					if (b.Length > 0)
					{
						b.Append(StringResources.Get(15784));
					}
					b.Append(((LicenseStatus)flag).ToString());
					b.Append(StringResources.Get(15789));
					Exception ex = GetException((LicenseStatus)flag);
					if (ex != null)
					{
						if (!LicenseUtil.IsNullOrEmpty(ex.Message))
						{
							b.Append(ex.Message);
							// Skips the default text once a message has been appended.
							continue;
						}
					}
					b.Append(StringResources.Get(15794));
				}
			}
			return b.ToString();
		}
	}
}
