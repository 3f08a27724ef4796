using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Text;
using System.Web;
using System.Xml.Linq;
using SyroNor.Core.Logging;
using Thread=System.Threading.Thread;

#if !PocketPC
using System.Diagnostics.CodeAnalysis;
#endif

namespace SyroNor.Utility
{
	static partial class LicenseFormatverification
	{
		#region Constants

		const string PublicKeyXml = @"<DSAKeyValue><P>4gdC2tDOAzJSWPO1Hrefv19kOVdLx8vS0GCiF8/Bal+IARjNTXIcBGCoX4yUhovJMvPvS8Ra1/75qpzS6CNeQsMN878uixUDbodL2YzvE/8J1VNEz6LcFMypAdpE1lWFdEZKlHvjozPKuTzbHADL/kdCClUEI7KnVFC76g2Cib8=</P><Q>82U1nfubeHJ8dUZStmZ1Ay5zWLE=</Q><G>S3QrMXfy9/SAqTYTTPfQSyktlHCQojFwunV+iot/FE9/83pfpPzSD4ofDUmT55NtmpGoyMVdnAY4QfGPYtBTQjPVTMkJR+e+ITO6ppugjh2yMvH8tVA4uwXJ9rLm1PCg9WFodC4WzMugUcW7vJlqL+4mbacoYlPfzhP63ZFfSnY=</G><Y>hAiHvcG3vJL0KCZQ2Us/mKEvkI6LrpXIuK2MrhmjW9NEvh7fnNaEUsILzUZpmPrZT9uDeDShtitRsxXEdJm2wng/OOKywGuJAkxplv8d1yg9JkYLdv+EZDQ+SCnQ3TKSLQ424DN11P6dlhuFqEqZY+008o0zddA0OX0Da0HhgFg=</Y><J>7bvPgObg4QhxYGDhrnJU+L0gAwvB668Lmm40YV53wunIK2gsV1RM4x+s0YErcgS+tkEFbuj4So3NjeZYs2GJh/BZ/QYjfnPdP5g0orurLLHdOm0cxp5gWDRzTb9Bv5c6NtkP4/NipO71GbUe</J><Seed>M/2CvJaLzpP/jkna+pad1zVgWUM=</Seed><PgenCounter>3g==</PgenCounter></DSAKeyValue>";
		
		#endregion

		static DSAParameters _publicKey;
		static DSACryptoServiceProvider _cryptoProvider;
		static Exception _exception;
		static bool _clockRewind;
		static KeyValuePair<string, string> _secret;

		#if !PocketPC
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "CryptoProvider requires non-trivial instantiation.")]
		#endif
		static LicenseFormatverification()
		{
			_cryptoProvider = null;
			_exception = null;
			_clockRewind = false;
			_secret = new KeyValuePair<string, string>();
			Initialize();
		}
		
		public static string Secret()
		{
			return ImplementationSecret();
		}

		public static Exception Exception()
		{
			return ImplementationException();
		}

		public static void ActivateDemoLicense(string userName, string licensee, string productID, string productVersion)
		{
			ImplementationActivateDemoLicense(userName, licensee, productID, productVersion);
		}

		public static Exception CheckDemoLicenseKey()
		{
			return ImplementationCheckDemoLicenseKey();
		}

		public static string LicenseeInfo(string licensee)
		{
			return ImplementationLicenseeInfo(licensee);
		}

		public static IEnumerable<KeyValuePair<string, string>> LicenseProperties(string licensee)
		{
			return ImplementationLicenseProperties(licensee);
		}

		public static TimeSpan CheckUsageLicenseKey(string licensee)
		{
			if (LicenseString.ValidLength(licensee))
			{
				string info = Licensee.InfoFromString(licensee);

				XDocument licenseDocument = null;
				try
				{
					licenseDocument = XDocument.Parse(Encoding.UTF8.GetString(Codecs.FromBase64String(info)));
				}
				catch (FormatException ex)
				{
					_exception = ex;
					return TimeSpan.MinValue;
				}

				XElement encrypted = licenseDocument.Elements(Namespace.LicenseContents).Elements(Namespace.Encrypted).SingleOrDefault();
				XElement signature = licenseDocument.Elements(Namespace.LicenseContents).Elements(Namespace.Signature).SingleOrDefault();
				
				if (encrypted != null && signature != null)
				{
					LicenseData license = CreateLicense();
					if (verify(license, encrypted.ToString(), signature.ToString()))
					{
						if (license.HourLimited())
						{
							if (!license.Expired())
							{
								return TimeSpan.FromSeconds(license.RemainingSeconds);
							}
						}
						if (license.TimeLimited)
						{
							if (DateTime.Now < license.AbsoluteExpiration)
							{
								DateTime expiration = license.AbsoluteExpiration;
								return expiration - DateTime.Now;
							}
						}
					}
				}
			}
			return TimeSpan.MinValue;
		}

		/// <summary>
		/// Determines if a license key is valid for a given number of days.
		/// </summary>
		/// <returns><c>true</c> if the license expires in at lease the amount of days specified.</returns>
		public static bool AvailableForDays(string licensee, int days)
		{
			return ImplementationAvailableForDays(licensee, days);
		}
		
		/// <summary>
		/// Determines if a product is licensed for a particular number of days.
		/// </summary>
		/// <returns><c>true</c> if the product will be licensed for at least the number of days.</returns>
		public static bool AvailableForDays(string licensee, string userName, int days)
		{
			return ImplementationAvailableForDays(licensee, userName, days);
		}

		public static bool AvailableForUsers(string licensee, int users, out bool valid)
		{
			return ImplementationAvailableForUsers(licensee, users, out valid);
		}

		public static bool AvailableForUsers(string licensee, string userName, int users, out bool valid)
		{
			return ImplementationAvailableForUsers(licensee, userName, users, out valid);
		}

		public static bool Edition(string licensee, string editionIdentifier, int edition)
		{
			return ImplementationEdition(licensee, editionIdentifier, edition);
		}
		
		public static bool CheckLicenseKey(string licensee, string productID)
		{
			return ImplementationCheckLicenseKey(licensee, productID);
		}

		public static void StartServiceMonitorLicenseMinute(string productID, bool killMyself)
		{
			ImplementationStartServiceMonitorLicenseMinute(productID, killMyself);
		}

		#if !COMPACT_FRAMEWORK
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "License checking should always just fail silently and not give away too much information about what it going on.")]
		[SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Getting bytes of this string to verify, cannot be changed to upper or it will break verification.")]
		#endif
		internal static bool IsValid(string key, string demoServer)
		{
			return ImplementationIsValid(key, demoServer);
		}

		#if !COMPACT_FRAMEWORK
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Under no circumstances can this break the application.")]
		#endif
		internal static void DestroyHoursLicense(string licensee)
		{
			ImplementationDestroyHoursLicense(licensee);
		}

		static void StoreLicense(string licensee, XElement encrypted, XElement signature, string userName)
		{
			ImplementationStoreLicense(licensee, encrypted, signature, userName);
		}

		static void Initialize()
		{
			ImplementationInitialize();
		}

		#if !COMPACT_FRAMEWORK
		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Don't want exception types to be exposed.")]
		#endif
		static bool verify(LicenseData license, string encrypted, string signature)
		{
			return ImplementationVerify(license, encrypted, signature);
		}

		static LicenseErrors ErrorFromStatus(LicenseStatus status)
		{
			return ImplementationErrorFromStatus(status);
		}

		static void UpdateLicense(string licensee, string userName, bool valid)
		{
			ImplementationUpdateLicense(licensee, userName, valid);
		}

		static LicenseData CreateLicense()
		{
			return ImplementationCreateLicense();
		}

		private class ServerLicense : LicenseData
		{
			public ServerLicense(string licensee) : base(LicenseKind.Server, licensee)
			{
			}

			public override void PrepareRequest(HttpWebRequest request)
			{
				base.PrepareRequest(request);
				WebRequests.ApplyDefaults(request);
			}
		}
	}
}
