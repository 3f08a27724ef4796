using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Licensing;

namespace SyroNor.Utility
{
    /// <summary>
    /// The rest of the licence checker: where licence state is kept, how the licence file is read
    /// and how the activation service is reached. The activation service is the refusing stand-in
    /// in stubs/Licensing.
    /// </summary>
    public static partial class LicenseChecker
    {
        // Registry keys holding the licence state (this build's own names).
        private static readonly string _registryHive = @"HKEY_CURRENT_USER\Software\SyroNor\Utility\Licensing";
        private static readonly string _enterpriseRegistryHive = @"HKEY_CURRENT_USER\Software\SyroNor\Utility\Licensing\Enterprise";

        /// <summary>The activation service; null means the stand-in server of this process.</summary>
        internal static string ServiceAddress;

        private const int RequestTimeoutMilliseconds = 15000;

        /// <summary>
        /// Checks whether the licence entry named keyElement (empty: the product licence) holds a
        /// valid key, whatever its features.
        /// </summary>
        public static bool VerifyLicenseFile(string licenseFilePath, string keyElement)
        {
            XElement email, key;
            return ReadLicenseEntry(licenseFilePath, keyElement, out email, out key) &&
                ValidateLicense(email.Value, key.Value, false);
        }

        /// <summary>
        /// Reads the e-mail and code of an entry of the licence file (Base64 of UTF-16 XML
        /// &lt;licensing&gt;&lt;entry&gt;&lt;email/&gt;&lt;code/&gt;&lt;/entry&gt;&lt;/licensing&gt;).
        /// </summary>
        /// <returns>False when the file is missing, unreadable, or lacks the entry or either element.</returns>
        private static bool ReadLicenseEntry(string licenseFilePath, string keyElement, out XElement email, out XElement key)
        {
            email = null;
            key = null;
            if (string.IsNullOrEmpty(licenseFilePath) || !File.Exists(licenseFilePath))
                return false;

            try
            {
                XDocument xDoc = XDocument.Parse(Encoding.Unicode.GetString(Convert.FromBase64String(File.ReadAllText(licenseFilePath))));
                XElement entry = xDoc.Elements("licensing").Elements(GetKeyElement(keyElement)).SingleOrDefault();
                if (entry != null)
                {
                    email = entry.Element("email");
                    key = entry.Element("code");
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is XmlException || ex is InvalidOperationException || ex is IOException || ex is UnauthorizedAccessException)
            {
                _lastException = ex;
                return false;
            }

            return email != null && key != null;
        }

        /// <summary>
        /// The element name of a licence entry: the name as a valid XML name; an empty name means
        /// the product licence.
        /// </summary>
        private static string GetKeyElement(string keyElement)
        {
            return XmlConvert.EncodeLocalName(string.IsNullOrEmpty(keyElement) ? Strings.SyroNorUtility : keyElement);
        }

        private static LicenseRequestBase CreateLicenseRequest()
        {
            return new ServiceLicenseRequest(ServiceAddress ?? LicenseServer.SharedAddress);
        }

        /// <summary>A request to the address, or null when there is no address.</summary>
        private static HttpWebRequest CreateHttpWebRequest(string address)
        {
            if (string.IsNullOrEmpty(address))
                return null;

            if (!address.Contains("://"))
            {
                string service = ServiceAddress ?? LicenseServer.SharedAddress;
                if (string.IsNullOrEmpty(service))
                    return null;
                address = service.TrimEnd('/') + "/" + address;
            }

            HttpWebRequest request = WebRequest.Create(address) as HttpWebRequest;
            if (request != null)
                request.Timeout = RequestTimeoutMilliseconds;
            return request;
        }

        /// <summary>The response, also when the service answers with an error status.</summary>
        private static HttpWebResponse CreateWebResponse(HttpWebRequest request)
        {
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                return (HttpWebResponse)ex.Response;
            }
        }

        /// <summary>Loads the enterprise licence state into the request.</summary>
        private static void LoadLicensingState(LicenseRequestBase req)
        {
            req.LoadState(new RegistryLicenseStorage(_enterpriseRegistryHive));
        }

        private static class Strings
        {
            internal const string SyroNorUtility = "SyroNor.Utility";
        }

        private static class SystemIdentity
        {
            internal static string MachineName
            {
                get { return Environment.MachineName; }
            }
        }

        private static class Utilities
        {
            internal static TimeSpan MillisecondsToTimeSpan(long milliseconds)
            {
                return TimeSpan.FromMilliseconds(milliseconds);
            }
        }
    }
}
