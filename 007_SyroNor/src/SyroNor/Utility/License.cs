/*
 * Holds static license state for products and exposes its checks through thin wrappers that
 * forward to delegate fields, so the behavior lives in whichever functions those fields hold. The
 * static constructor picks the DSA provider, resets the error and cache, enables caching and then
 * runs the one-time setup. TrialLicenseRemaining is the one public member with inline logic. It
 * decodes a stored key, checks its values through an online implementation and turns the trial
 * data into a remaining time span.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace SyroNor.Utility
{
	internal static partial class License
	{
		/// <summary>
		/// DSA public key in the XML form read by DsaHelper.DsaParametersFromXml, with base64
		/// element values. It has no X element, so only public parameters result.
		/// </summary>
		private const String PublicKeyAsXml = "<DSAKeyValue><P>4gdC2tDOAzJSWPO1Hrefv19kOVdLx8vS0GCiF8/Bal+IARjNTXIcBGCoX4yUhovJMvPvS8Ra1/75qpzS6CNeQsMN878uixUDbodL2YzvE/8J1VNEz6LcFMypAdpE1lWFdEZKlHvjozPKuTzbHADL/kdCClUEI7KnVFC76g2Cib8=</P><Q>82U1nfubeHJ8dUZStmZ1Ay5zWLE=</Q><G>S3QrMXfy9/SAqTYTTPfQSyktlHCQojFwunV+iot/FE9/83pfpPzSD4ofDUmT55NtmpGoyMVdnAY4QfGPYtBTQjPVTMkJR+e+ITO6ppugjh2yMvH8tVA4uwXJ9rLm1PCg9WFodC4WzMugUcW7vJlqL+4mbacoYlPfzhP63ZFfSnY=</G><Y>hAiHvcG3vJL0KCZQ2Us/mKEvkI6LrpXIuK2MrhmjW9NEvh7fnNaEUsILzUZpmPrZT9uDeDShtitRsxXEdJm2wng/OOKywGuJAkxplv8d1yg9JkYLdv+EZDQ+SCnQ3TKSLQ424DN11P6dlhuFqEqZY+008o0zddA0OX0Da0HhgFg=</Y><J>7bvPgObg4QhxYGDhrnJU+L0gAwvB668Lmm40YV53wunIK2gsV1RM4x+s0YErcgS+tkEFbuj4So3NjeZYs2GJh/BZ/QYjfnPdP5g0orurLLHdOm0cxp5gWDRzTb9Bv5c6NtkP4/NipO71GbUe</J><Seed>M/2CvJaLzpP/jkna+pad1zVgWUM=</Seed><PgenCounter>3g==</PgenCounter></DSAKeyValue>";
		private static DSAParameters dsaParameters;
		private static DSACryptoServiceProvider dsaProvider;
		private static Exception lastError;
		private static Boolean isCachingEnabled;
		/// <summary>
		/// Starts as a default pair whose key and value are both null.
		/// </summary>
		private static KeyValuePair<String, String> licenseCache;
		private static Func<Char, Boolean> isValidKeyCharacter;
		private static Func<Char, Boolean> isValidSerialCharacter;
		private static Func<Char, Boolean> isValidInstanceCharacter;

		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "CryptoProvider requires non-trivial instantiation.")]
		static License()
		{
			dsaProvider = CryptoProvider.DSA;
			lastError = Empty.Exception;
			isCachingEnabled = true;
			licenseCache = new KeyValuePair<String, String>();

			// Runs last, after the provider, error, caching flag and cache have their starting
			// values.
			SetupSingleUseFunctions();
		}

		public static String ServerUri()
		{
			return setServerUri.Invoke();
		}

		public static Exception GetLastError()
		{
			return getLastError.Invoke();
		}

		public static void AddPurchaseInformation(String txnID, String serialID, String email, String accntID)
		{
			addPurchaseInformation.Invoke(txnID, serialID, email, accntID);
		}

		public static Exception GetLastServerCommunicationError()
		{
			return getLastCommunicationError.Invoke();
		}

		public static String InstanceID(String prefix)
		{
			return getInstanceId.Invoke(prefix);
		}

		public static IEnumerable<KeyValuePair<String, String>> GetPurchaseInformation(String productName)
		{
			return getPurchaseInformation.Invoke(productName);
		}

		public static TimeSpan TrialLicenseRemaining(String productName)
		{
			// TimeSpan.MinValue is the only failure result. It covers a failed expiration check, a
			// key that isn't valid base64, missing LicensedTo or TrialDuration elements, a failed
			// verification, and an expired trial with no future end date.
			if (!VerifyLicenseExpiration(productName))
			{
				return TimeSpan.MinValue;
			}

			String key = GetStoredKey(productName);

			XDocument licenseXml;
			try
			{
				// The stored key is base64 of UTF-8 XML; only the base64 FormatException is caught
				// and recorded in lastError.
				licenseXml = XDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(key)));
			}
			catch (FormatException loadException)
			{
				lastError = loadException;
				return TimeSpan.MinValue;
			}

			XElement id = licenseXml.Elements("License").Elements("LicensedTo").SingleOrDefault();
			XElement duration = licenseXml.Elements("License").Elements("TrialDuration").SingleOrDefault();

			if(id != null && duration != null)
			{
				OnlineImplementation online = CreateOnlineImplementation();

				// The LicensedTo and TrialDuration values go to the online verification, and
				// neither trial branch is reached unless it succeeds.
				if(VerifyMac(online, id.Value, duration.Value))
				{
					// A running trial returns whole days from TrialDaysRemaining; an expired or
					// non-trial license falls through to the end-date check.
					if (online.IsTrialLicense())
					{
						if (!online.HasTrialExpired())
						{
							return TimeSpan.FromDays(online.TrialDaysRemaining);
						}
					}

					if (online.HasTrialEndDate)
					{
						// Gives the exact time left to the end date, so an end date 36 hours away
						// gives a span of 1.5 days. DateTime.Now is read twice, so the span can be
						// marginally smaller than at the comparison.
						if (online.TrialEndDate > DateTime.Now)
						{
							DateTime trialEndDate = online.TrialEndDate;
							return TimeSpan.FromTicks(trialEndDate.Ticks - DateTime.Now.Ticks);
						}
					}
				}
			}

			return TimeSpan.MinValue;
		}

		public static Boolean LicenseStateValid(String productName, Int32 productId)
		{
			return licenseStateValid.Invoke(productName, productId);
		}

		public static Boolean LicenseStateValid(String productName, String licenseKey, Int32 productId)
		{
			return specificLicenseStateValid.Invoke(productName, licenseKey, productId);
		}

		public static Boolean VerifyLicenseExpiration(String productName, Int32 productId, out Boolean hasExpired)
		{
			return verifyLicenseExpiration.Invoke(productName, productId, out hasExpired);
		}

		public static Boolean VerifyLicenseExpiration(String productName, String licenseKey, Int32 productId, out Boolean hasExpired)
		{
			return verifySpecificLicenseExpiration.Invoke(productName, licenseKey, productId, out hasExpired);
		}

		public static Boolean CheckStoredKey(String productName, String licenseKey, Int32 productId)
		{
			return checkSpecificLicense.Invoke(productName, licenseKey, productId);
		}

		public static Boolean CheckStoredKey(String productName, String licenseKey)
		{
			return checkLicense.Invoke(productName, licenseKey);
		}

		public static void SetAsActiveLicense(String productName, Boolean persist)
		{
			setLocalLicense.Invoke(productName, persist);
		}

		[SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Getting bytes of this string to verify, cannot be changed to upper or it will break verification.")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "License checking should always just fail silently and not give away too much information about what it going on.")]
		internal static Boolean VerifyMac(String input, String dsaSignature)
		{
			return verifyMac.Invoke(input, dsaSignature);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Under no circumstances can this break the application.")]
		internal static void UpdateLicenseInformation(String productName)
		{
			tryToUpdateFromServer.Invoke(productName);
		}

		private static void InnerUpdate(String productName, XElement userProductKey, XElement localProductKey, String key)
		{
			innerUpdate.Invoke(productName, userProductKey, localProductKey, key);
		}

		private static void SetupSingleUseFunctions()
		{
			setupStaticFunctions.Invoke();
		}

		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Don't want exception types to be exposed.")]
		private static Boolean VerifyMac(OnlineImplementation web, String pub, String key)
		{
			return verifyLicenseOnline.Invoke(web, pub, key);
		}

		private static LicenseErrors CheckOnlineValidation(OnlineValidationXml check)
		{
			return checkOnlineValidationResponse.Invoke(check);
		}

		private static void PopulatePropertiesFromKey(String productName, String key, Boolean isValid)
		{
			populatePropertiesFromKey.Invoke(productName, key, isValid);
		}

		private static OnlineImplementation CreateOnlineImplementation()
		{
			return createOnline.Invoke();
		}

		/// <summary>
		/// Accepts only '1' to '9' and uppercase 'A' to 'F', so '0' and lowercase 'a' are rejected.
		/// ValidateSerial and ValidateInstance use the same set.
		/// </summary>
		private static Boolean Validate(Char letter)
		{
			return new[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' }.Contains(letter);
		}

		private static Boolean ValidateSerial(Char letter)
		{
			return new[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' }.Contains(letter);
		}

		private static Boolean ValidateInstance(Char letter)
		{
			return new[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' }.Contains(letter);
		}

		private class ExternalLicenseDownloadClient : OnlineImplementation
		{
			public ExternalLicenseDownloadClient(String uriString) : base(OnlineImplementationType.ExternalLicenseDownload, uriString)
			{ }

			/// <summary>
			/// The base settings go on first so that RequestConfigurator.Configure runs last. Its
			/// values then win over any the base set on the same properties.
			/// </summary>
			public override void Modify(HttpWebRequest request)
			{
				base.Modify(request);

				RequestConfigurator.Configure(request);
			}
		}
	}
}
