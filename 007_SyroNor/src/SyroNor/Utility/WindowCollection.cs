using System;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;
using System.Diagnostics.CodeAnalysis;

namespace SyroNor.Utility
{
    /// <summary>
    /// Static front end for license keys. Most members hand straight off to other types.
    /// </summary>
    static class WindowCollection
    {
		private static DSACryptoServiceProvider cryptoProvider;
		private static Exception lastError;
		private static bool isEnforced;

		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "CryptoProvider requires non-trivial instantiation.")]
		/// <summary>
		/// Initializes the <see cref="WindowCollection"/> class.
		/// </summary>
		static WindowCollection()
		{
			cryptoProvider = PageSite.timerInitialized;
			lastError = ProjectFactory.timerInitialized;
			// The enforcement flag comes from the settings blob at offset 588, not from a
			// constant.
			isEnforced = WindowSettings.GenerateCondition(588) != 0;
			EnableStream();
		}


		/// <summary>
		/// Gets the public key.
		/// </summary>
		/// <returns></returns>
		public static string GenerateCondition()
		{
			return ActionSettings.timerInitialized();
		}

		/// <summary>
		/// Gets the error message of the last operation performed.
		/// </summary>
		/// <returns></returns>
		public static Exception jd()
		{
			return PackageDictionary.timerInitialized();
		}


		/// <summary>
		/// Generates the specified license.
		/// </summary>
		/// <param name="productName">Name of the product.</param>
		/// <param name="productVersion">The product version.</param>
		/// <param name="applicationName">Name of the application.</param>
		/// <param name="licensedVersion">The licensed version.</param>
		public static void GenerateCondition(string productName, string productVersion, string applicationName, string licensedVersion)
		{
			TextFileOptions.timerInitialized(productName, productVersion, applicationName, licensedVersion);
		}



        public static  Exception DetachAddin()
        {
            return ClientFactory.timerInitialized();
        }

		/// <summary>
		///  Gets the license key in format B64(B64(XML)|Base64(Signature)).
		/// </summary>
		/// <returns></returns>
		public static string GenerateCondition(string licenseString)
		{
			return DockingPaneManager.timerInitialized(licenseString);
		}

		/// <summary>
		/// Decodes the license.
		/// </summary>
		/// <param name="licenseString">The license string.</param>
		/// <returns></returns>
		public static TimeSpan jf(string licenseString)
		{
			// Only input that passes ViewContext is decoded. Anything else returns
			// TimeSpan.MinValue.
			if (ViewContext.GenerateCondition(licenseString))
			{
				string base64Decoded = EditorLoader.GenerateCondition(licenseString);

				// KeyValue B64(B64(XML)|Base64(Signature))
				XDocument licenseDocument = DiskToken.timerInitialized;

				// Only a FormatException is caught here, recorded in lastError, and turned into
				// MinValue. Other parse errors go to the caller.
				try
				{
					// Need to have the xml in raw format to be able to check the signature, so parse again (done later) inside.
					licenseDocument = ClientInfo.GenerateCondition(VectorConverter.GenerateCondition(ConfigSettings.GenerateCondition(), EditorSite.GenerateCondition(base64Decoded)));
				}
				catch (FormatException formatException)
				{
					lastError = formatException;
					return TimeSpan.MinValue;
				}

				// SingleOrDefault throws if the element appears more than once, so a key with
				// duplicate elements raises instead of returning MinValue.
				XElement licenseElement = Resource.GenerateCondition(licenseDocument, PluginContext.GenerateCondition(TextFileDictionary.GenerateCondition(1655))).Elements(PluginContext.GenerateCondition(TextFileDictionary.GenerateCondition(1664))).SingleOrDefault();
				XElement signatureElement = Resource.GenerateCondition(licenseDocument, PluginContext.GenerateCondition(TextFileDictionary.GenerateCondition(1655))).Elements(PluginContext.GenerateCondition(TextFileDictionary.GenerateCondition(1675))).SingleOrDefault();

				// A missing license or signature element gives MinValue without touching the
				// stored license data.
				if (licenseElement != null && signatureElement != null)
				{
					ResourceOptions licenseData = LoadLicenseData();

					if (GenerateCondition(licenseData, DirectorySettings.GenerateCondition(licenseElement), DirectorySettings.GenerateCondition(signatureElement)))
					{
                        // A time span is returned only after the signature passes, GenerateDevice
                        // returns true and CloneMenu returns false. Every other outcome ends in
                        // MinValue.
                        if(licenseData.GenerateDevice()){
                            if(!licenseData.CloneMenu()){
							    return MenuItemEventArgs.GenerateCondition(licenseData.FormatControl);
                            }
                        }
					}
				}
			}

			// TimeSpan.MinValue is the single failure value. Callers must test for it rather than
			// for a negative span.
			return TimeSpan.MinValue;
		}


		/// <summary>
		/// Checks the entry in license file for validity.
		/// </summary>
		/// <param name="productName">Name of the product.</param>
		/// <param name="applyVersion">The version.</param>
		/// <returns><c>true</c> if license is correc; otherwise <c>false</c>.</returns>
		public static bool GenerateCondition(string productName, int applyVersion)
		{
			return AssemblyCollection.timerInitialized(productName, applyVersion);
		}

		/// <summary>
		/// Checks the entry in license file for validity.
		/// </summary>
		/// <param name="productName">Name of the product.</param>
		/// <param name="productVersion">The product version number.</param>
		/// <param name="applyVersion">The used  version number.</param>
		/// <returns><c>true</c> if license is correc; otherwise <c>false</c>.</returns>
		public static bool GenerateCondition(string productName, string productVersion, int applyVersion)
		{
			return ConfigLayout.timerInitialized(productName, productVersion, applyVersion);
		}

		/// <summary>
		/// Checks the entry in license file for validity.
		/// </summary>
		/// <param name="productName">Name of the product.</param>
		/// <param name="applyVersion">Version number.</param>
		/// <param name="isTrial">Value indiciating whether the trial is still valid.</param>
		/// <returns><c>true</c> if license is correct; otherwise <c>false</c>.</returns>
		public static bool GenerateCondition(string productName, int applyVersion, out bool isTrial)
		{
			return PluginDictionary.timerInitialized(productName, applyVersion, out isTrial);
		}

		/// <summary>
		/// Checks the entry in license file for validity.
		/// </summary>
		/// <param name="productName">Name of the product.</param>
		/// <param name="productVersion">The product version number.</param>
		/// <param name="applyVersion">The used version number.</param>
		/// <param name="isTrial">Value indiciating whether the trial is still valid.</param>
		/// <returns><c>true</c> if license is correct; otherwise <c>false</c>.</returns>
		public static bool GenerateCondition(string productName, string productVersion, int applyVersion, out bool isTrial)
		{
			return IconLoader.timerInitialized(productName, productVersion, applyVersion, out isTrial);
		}

		/// <summary>
		/// Checks the entry in license file for validity.
		/// </summary>
		/// <param name="productName">Name of the product.</param>
		/// <param name="productVersion">The product version number.</param>
		/// <param name="applyVersion">The used version number.</param>
		/// <returns><c>true</c> if license is correct; otherwise <c>false</c>.</returns>
		public static bool DetachAddin(string productName, string productVersion, int applyVersion)
		{
			return SelectionInfo.timerInitialized(productName, productVersion, applyVersion);
		}

        public static bool GenerateCondition(string productName, string productVersion)
		{
			return SymbolContext.timerInitialized(productName, productVersion);
		}

		/// <summary>
		/// Resets the license.
		/// </summary>
        public static void jg(string featureName)
		{
            TreeNodeProvider.timerInitialized(featureName);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "License checking should always just fail silently and not give away too much information about what it going on.")]
		[SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Getting bytes of this string to verify, cannot be changed to upper or it will break verification.")]
		/// <summary>
		/// Verifies the ring.
		/// </summary>
		/// <param name="productVersion">The product version.</param>
		/// <param name="applyVersion">The apply version.</param>
		/// <returns></returns>
		internal static bool DetachAddin(string productVersion, string applyVersion)
		{
            return ControlManager.timerInitialized(productVersion, applyVersion);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Under no circumstances can this break the application.")]
		internal static void DetachAddin(string value)
		{
			EmulatorDictionary.timerInitialized(value);
		}


		/// <summary>
		/// Enables the license enforcement.
		/// </summary>
		private static void EnableStream()
		{
			PcitureContext.timerInitialized();
		}

		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification="Don't want exception types to be exposed.")]
		/// <summary>
		/// Verifies the signature of the XML document and check license expiry.
		/// </summary>
		/// <param name="licenseData">The license data.</param>
		/// <param name="licenseKey">The license key.</param>
		/// <param name="licenseSignature">The license signature.</param>
		/// <returns></returns>
		private static bool GenerateCondition(ResourceOptions licenseData, string licenseKey, string licenseSignature)
		{
            return SolutionSettings.timerInitialized(licenseData,licenseKey,licenseSignature);
		}


		private static ResourceOptions LoadLicenseData()
		{
            return PageManager.timerInitialized();
		}
    }
}
