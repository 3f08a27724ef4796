// Stand-in for the outside licensing library's licence request. The real one checks a key and the
// stored activation state against the activation server's signature; that server and its key can't
// be had here, so this stand-in accepts no key and no stored state: Activate always refuses, no
// feature is licensed, there is no trial and no expiry date.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;

namespace Licensing
{
    public class LicenseRequestBase
    {
        private const string StateValueName = "State";

        private readonly string address;

        public LicenseRequestBase(StageKind stage, string address)
        {
            Stage = stage;
            this.address = address;
        }

        public StageKind Stage { get; private set; }

        public bool IsTrialLicense
        {
            get { return false; }
        }

        public long TrialRemainingMilliseconds
        {
            get { return 0; }
        }

        public DateTime ExpiryDate
        {
            get { return DateTime.MinValue; }
        }

        /// <summary>No stored state is accepted here, so none is read.</summary>
        public void LoadState(RegistryLicenseStorage storage)
        {
        }

        /// <summary>No key activates here, so there is no state to store.</summary>
        public void StoreState(RegistryLicenseStorage storage)
        {
        }

        public void DeleteStoredState(RegistryLicenseStorage storage)
        {
            storage.Delete(StateValueName);
        }

        /// <summary>
        /// Checks the key (and the loaded state) of the e-mail address. Nothing can be verified
        /// against the activation server's signature here, so every key is refused.
        /// </summary>
        public bool Activate(string email, string key, bool reactivate)
        {
            return false;
        }

        public void UnlockWithoutStoringState()
        {
        }

        public bool HasLicenseFeature(int feature)
        {
            return false;
        }

        public bool HasTrialStarted()
        {
            return false;
        }

        public bool IsTrialComplete()
        {
            return true;
        }

        public int GetLogicalProcessorCount(int processorCount)
        {
            return 1;
        }

        public void Deactivate(string email, string key, bool allowTransfer)
        {
        }

        /// <summary>The activation address for the key, or null when there is no service address.</summary>
        public string GetActivationRequestAddress(string key)
        {
            if (string.IsNullOrEmpty(address))
                return null;
            return string.Format(CultureInfo.InvariantCulture, "{0}/activate?key={1}", address.TrimEnd('/'), Uri.EscapeDataString(key ?? string.Empty));
        }

        public string GetEnterpriseLicenseRequestAddress(string email, string key)
        {
            if (string.IsNullOrEmpty(address))
                return null;
            return string.Format(CultureInfo.InvariantCulture, "{0}/enterprise?email={1}&key={2}", address.TrimEnd('/'), Uri.EscapeDataString(email ?? string.Empty), Uri.EscapeDataString(key ?? string.Empty));
        }

        /// <summary>
        /// Reads an enterprise licence list (&lt;licenses&gt;&lt;license email="" key=""/&gt;...) and keeps
        /// the entries that activate. Text that is no such list gives no licence.
        /// </summary>
        public List<LicenseRequestBase> GetEnterpriseLicenses(string data)
        {
            List<LicenseRequestBase> licenses = new List<LicenseRequestBase>();
            XElement root;
            try
            {
                root = XElement.Parse(data ?? string.Empty);
            }
            catch (XmlException)
            {
                return licenses;
            }

            foreach (XElement entry in root.Elements("license"))
            {
                LicenseRequestBase license = new LicenseRequestBase(Stage, address);
                if (license.Activate((string)entry.Attribute("email"), (string)entry.Attribute("key"), false))
                    licenses.Add(license);
            }

            return licenses;
        }

        public virtual void ConfigureRequest(HttpWebRequest request)
        {
            if (request != null)
                request.UserAgent = "Licensing.Stub";
        }
    }
}
