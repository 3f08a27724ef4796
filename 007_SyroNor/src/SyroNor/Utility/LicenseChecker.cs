using System;
using System.Linq;
using System.Xml.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using SyroNor.Core.Logging;
using Sentinels;
using Licensing;

namespace SyroNor.Utility
{
    /// <summary>
    /// Utilities for managing enterprise licenses.
    /// </summary>
    public static partial class LicenseChecker
    {
        /// <summary>
        /// Set by IsValid(email, key, feature, reactivate) and reset at the start of
        /// VerifyLicenseFile; the out parameter is copied from it right after the check.
        /// </summary>
        private static bool _isTrial;
        /// <summary>
        /// Set only when the private IsValid fails; nothing here clears it after a later success,
        /// so it may hold an older error.
        /// </summary>
        private static Exception _lastException;
        private static DateTime _lastLicenseCheckTime;
        private static KeyValuePair<string, string> _lastOemData;

        /// <summary>
        /// Gets the machine code for this machine.
        /// </summary>
        /// <returns>The generated hash.</returns>
        public static string GetMachineCode()
        {
            return SystemIdentity.MachineName;
        }

        /// <summary>
        /// Gets the last error encountered when checking the validity of a license.
        /// </summary>
        /// <returns>An exception object containing the error encountered when
        /// checking license validity, if any.</returns>
        public static Exception GetLastError()
        {
            return _lastException;
        }

        /// <summary>
        /// Updates a license file on the disk.
        /// </summary>
        /// <param name="licenseFilePath">The license file path.</param>
        /// <param name="keyElement">The key element name.</param>
        /// <param name="email">The email to set in the license file.</param>
        /// <param name="key">The license key to set in the license file.</param>
        public static void UpdateLicenseFile(
            string licenseFilePath,
            string keyElement,
            string email,
            string key)
        {
            // ignore null license files
            if (string.IsNullOrEmpty(licenseFilePath) || !File.Exists(licenseFilePath))
                return;

            // The file holds Base64 of UTF-16 XML under a root "licensing" element. Bad Base64 or
            // XML throws, and SingleOrDefault throws if keyElement appears more than once.
            XDocument xDoc = XDocument.Parse(Encoding.Unicode.GetString(Convert.FromBase64String(File.ReadAllText(licenseFilePath))));
            XElement emailElement = xDoc.Element("licensing").Elements(keyElement).SingleOrDefault();

            // A missing entry is created, so this both adds and replaces credentials.
            if (emailElement == null)
            {
                emailElement = new XElement(keyElement);
                xDoc.Element("licensing").Add(emailElement);
            }

            emailElement.SetElementValue("email", email);
            emailElement.SetElementValue("code", key);
            // Written back in the same Base64 and UTF-16 form that the readers decode.
            File.WriteAllText(licenseFilePath, Convert.ToBase64String(Encoding.Unicode.GetBytes(xDoc.ToString())));
        }

        /// <summary>
        /// Issues a ping to the license service to see if the service is available or not.
        /// </summary>
        /// <returns>Null if the ping was successful, an exception object detailing the error
        /// that occurred during the ping if there is any.</returns>
        public static Exception PingLicenseService()
        {
            try
            {
                HttpWebRequest request = CreateHttpWebRequest("ping");
                // A null request is reported as an error rather than thrown.
                if (request == null)
                    return new WebException("Could not create HttpWebRequest");

                HttpWebResponse response = CreateWebResponse(request);
                if (response.StatusCode != HttpStatusCode.OK)
                    return new WebException("Could not ping license server");
                response.Close();

                return null;
            }
            catch (Exception ex)
            {
                // Errors are returned, not thrown, so null alone means the ping worked.
                return ex;
            }
        }

        /// <summary>
        /// Gets the email from a license.
        /// </summary>
        /// <param name="licenseFilePath">The license file path.</param>
        /// <returns>The email stored with the license, or an empty string. Never returns null.</returns>
        public static string GetLicenseEmail(string licenseFilePath)
        {
            XElement email, key;
            // The email element is read only when ReadLicenseEntry returns true, so a missing
            // entry gives the empty string.
            return ReadLicenseEntry(licenseFilePath, Strings.SyroNorUtility, out email, out key) ? email.Value : string.Empty;
        }

        /// <summary>
        /// Gets the OEM data associated with the license.
        /// </summary>
        /// <param name="licenseFilePath"></param>
        /// <returns>The OEM data in a KeyValuePair, or an empty KeyValue pair. Never returns null.</returns>
        public static IEnumerable<KeyValuePair<string, string>> EnumerateSettings(
            string licenseFilePath)
        {
            // The path is ignored, and the result always holds exactly one pair of empty strings.
            return new[] { new KeyValuePair<string, string>(string.Empty, string.Empty) };
        }

        /// <summary>
        /// Gets the remaining time in the trial license, if it is valid.
        /// </summary>
        /// <param name="licenseFilePath">The license file path.</param>
        /// <returns>The length of time this license is valid for. Will return TimeSpan.MinValue if it is
        /// not a trial, not valid, or if the license is already invalid.</returns>
        public static TimeSpan GetRemainingTime(string licenseFilePath)
        {
            XElement email, key;
            if (ReadLicenseEntry(licenseFilePath, Strings.SyroNorUtility, out email, out key))
            {
                {
                    LicenseRequestBase req = CreateLicenseRequest();
                    // Passing true for reactivate means a licence confirmed by the service has its
                    // stored state deleted again.
                    if (IsValid(req, email.Value, key.Value, true))
                    {
                        // A running trial countdown takes precedence over the expiry date.
                        if (req.HasTrialStarted())
                        {
                            if (!req.IsTrialComplete())
                                return Utilities.MillisecondsToTimeSpan(
                                    req.TrialRemainingMilliseconds);
                        }

                        if (req.IsTrialLicense)
                        {
                            // For an expiry ten days ahead this returns about ten days; any
                            // licence whose expiry has passed falls through to TimeSpan.MinValue.
                            if (req.ExpiryDate > DateTime.UtcNow)
                            {
                                long expiry = req.ExpiryDate.Ticks;
                                long cur = DateTime.UtcNow.Ticks;
                                return TimeSpan.FromTicks(expiry - cur);
                            }
                        }
                    }
                }
            }

            // TimeSpan.MinValue marks "no remaining time", never a real duration.
            return TimeSpan.MinValue;
        }

        /// <summary>
        /// Decodes a license and checks if it is valid or not.
        /// </summary>
        /// <param name="licenseFilePath">The license file path.</param>
        /// <param name="feature">The feature to check for, or null to just check if the license key is
        /// valid.</param>
        /// <returns>
        /// True if valid, false otherwise.
        /// </returns>
        public static bool CheckLicense(string licenseFilePath, int feature)
        {
            // The trial result is dropped here but stays in _isTrial.
            return VerifyLicenseFile(licenseFilePath, feature, out _isTrial);
        }

        /// <summary>
        /// Verifies the license file.
        /// </summary>
        /// <param name="licenseFilePath">The license file path.</param>
        /// <param name="keyElement">The key element.</param>
        /// <param name="feature">The feature to verify.</param>
        /// <returns></returns>
        public static bool VerifyLicenseFile(string licenseFilePath, string keyElement, int feature)
        {
            return VerifyLicenseFile(licenseFilePath, keyElement, feature, out _isTrial);
        }

        /// <summary>
        /// Decodes a license and checks if it is valid or not.
        /// </summary>
        /// <param name="licenseFilePath">The license file path.</param>
        /// <param name="feature">The feature to check for, or null to just check if the license key is
        /// valid.</param>
        /// <param name="isTrial">Whether this is a trial license.</param>
        /// <returns>
        /// True if valid, false otherwise.
        /// </returns>
        public static bool VerifyLicenseFile(string licenseFilePath, int feature, out bool isTrial)
        {
            return VerifyLicenseFile(licenseFilePath, Strings.SyroNorUtility, feature, out isTrial);
        }

        /// <summary>
        /// Verifies the license file.
        /// </summary>
        /// <param name="licenseFilePath">The license file path.</param>
        /// <param name="keyElement">The key element.</param>
        /// <param name="feature">The feature to verify.</param>
        /// <param name="isTrial">Whether the given license file is a trial or not.</param>
        /// <returns></returns>
        public static bool VerifyLicenseFile(
            string licenseFilePath,
            string keyElement,
            int feature,
            out bool isTrial)
        {
            // Both flags are reset first, so a missing entry or a failed check reports a non-trial
            // licence.
            isTrial = false;
            _isTrial = false;

            XElement email, key;
            if (ReadLicenseEntry(licenseFilePath, keyElement, out email, out key))
            {
                {
                    bool valid = IsValid(email.Value, key.Value, feature, false);
                    isTrial = _isTrial;
                    return valid;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether the license is valid.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <param name="key">The key.</param>
        /// <param name="feature">The feature to check for, or null to just check if the license key is
        /// valid.</param>
        /// <param name="reactivate">Whether to force re-activation of the license key.</param>
        /// <returns>
        /// 	True if valid, false if not.
        /// </returns>
        public static bool IsValid(string email, string key, int feature, bool reactivate)
        {
            LicenseRequestBase req = CreateLicenseRequest();
            bool result = IsValid(req, email, key, reactivate);

            if (result)
            {
                // The trial flag is set before the feature check, so a trial licence that lacks
                // the feature still marks _isTrial.
                if (req.IsTrialLicense) _isTrial = true;
                // A valid licence without the requested feature gives false.
                return req.HasLicenseFeature(feature);
            }
            else return false;
        }

        /// <summary>
        /// Determines whether the license is valid.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <param name="key">The key.</param>
        /// <param name="reactivate">Whether or not to force re-activation of the license key.</param>
        /// <returns>
        /// 	True if valid, false if not.
        /// </returns>
        public static bool ValidateLicense(string email, string key, bool reactivate)
        {
            LicenseRequestBase req = CreateLicenseRequest();
            return IsValid(req, email, key, reactivate);
        }

        /// <summary>
        /// Deactivates the license on this machine.
        /// </summary>
        /// <param name="licenseFilePath">The license file path.</param>
        /// <param name="allowTransfer">If set to true [allow transfer].</param>
        /// <exception cref="System.Net.Sockets.SocketException">If the host machine could not be reached.
        /// </exception>
        public static void Deactivate(string licenseFilePath, bool allowTransfer)
        {
            XElement email, key;
            if (ReadLicenseEntry(licenseFilePath, Strings.SyroNorUtility, out email, out key))
            {
                {
                    LicenseRequestBase req = CreateLicenseRequest();
                    req.Deactivate(email.Value, key.Value, allowTransfer);
                }
            }
        }

        /// <summary>
        /// Tries in order: state stored under _enterpriseRegistryHive, state stored under
        /// _registryHive, the activation address, and the enterprise licence address when
        /// activation is not answered with OK. Every exception, including the WebExceptions thrown
        /// here, ends in _lastException and false.
        /// </summary>
        private static bool IsValid(
            LicenseRequestBase req,
            string email,
            string key,
            bool reactivate)
        {
            try
            {
                RegistryLicenseStorage storage = new RegistryLicenseStorage(_enterpriseRegistryHive);
                req.LoadState(storage);
                if (req.Activate(email, key, reactivate))
                {
                    LicenseManager.Unlock();
                    req.StoreState(storage);

                    LicenseManager.LogicalProcessorCount =
                        req.GetLogicalProcessorCount(Environment.ProcessorCount);
                    return true;
                }
                else
                {
                    // From here on, storage points at _registryHive, so the StoreState and
                    // DeleteStoredState calls on storage below write there.
                    storage = new RegistryLicenseStorage(_registryHive);
                    req.LoadState(storage);
                }

                if (req.Activate(email, key, reactivate))
                {
                    LicenseManager.Unlock();
                    req.StoreState(storage);

                    LicenseManager.LogicalProcessorCount =
                        req.GetLogicalProcessorCount(Environment.ProcessorCount);
                    return true;
                }
                else
                {
                    HttpWebRequest activationRequest =
                        CreateHttpWebRequest(req.GetActivationRequestAddress(key));
                    if (activationRequest == null)
                        throw new WebException("Could not create HttpWebRequest.");

                    HttpWebResponse activationResponse = null;
                    activationResponse = CreateWebResponse(activationRequest);

                    if (activationResponse.StatusCode == HttpStatusCode.OK)
                    {
                        string dataResult =
                            new StreamReader(activationResponse.GetResponseStream()).ReadToEnd();
                        lock (req)
                        {
                            if (LicenseManager.ValidateLicenseResponse(req, dataResult))
                            {
                                if (reactivate)
                                {
                                    // The old stored state is deleted before StoreState below
                                    // writes the new one.
                                    req.UnlockWithoutStoringState();
                                    req.DeleteStoredState(storage);
                                }

                                LicenseManager.Unlock();
                                req.StoreState(storage);
                                LicenseManager.LogicalProcessorCount =
                                    req.GetLogicalProcessorCount(Environment.ProcessorCount);
                                return true;
                            }
                            else
                            {
                                // A body that holds no licence the service vouches for is no licence list.
                                var licenses = req.GetEnterpriseLicenses(dataResult);
                                // An empty list returns false before anything is written to the
                                // registry.
                                if (licenses.Count == 0)
                                {
                                    _lastException = new WebException("The licence service's answer holds no valid licence.");
                                    return false;
                                }

                                // Enterprise licences are stored under _enterpriseRegistryHive and
                                // the _registryHive state is removed, so the first step of the
                                // next check finds them.
                                storage = new RegistryLicenseStorage(
                                    _enterpriseRegistryHive);
                                licenses.ForEach(lic =>
                                {
                                    lic.StoreState(storage);
                                });
                                req.DeleteStoredState(new RegistryLicenseStorage(
                                    _registryHive));

                                LoadLicensingState(req);
                                LicenseManager.Unlock();
                                LicenseManager.LogicalProcessorCount =
                                    req.GetLogicalProcessorCount(Environment.ProcessorCount);

                                if (reactivate)
                                {
                                    req.UnlockWithoutStoringState();
                                    req.DeleteStoredState(new RegistryLicenseStorage(
                                        _registryHive));
                                }

                                return true;
                            }
                        }
                    }
                    else
                    {
                        // Reached when the activation address answers with a status other than OK.
                        lock (req)
                        {
                            HttpWebRequest enterpriseActivationRequest =
                                CreateHttpWebRequest(req.GetEnterpriseLicenseRequestAddress(
                                    email, key));
                            if (enterpriseActivationRequest == null)
                                throw new WebException("ENTERPRISE: Could not create request");

                            HttpWebResponse enterpriseActivationResponse = null;
                            enterpriseActivationResponse = CreateWebResponse(enterpriseActivationRequest);

                            if (enterpriseActivationResponse.StatusCode == HttpStatusCode.OK)
                            {
                                string dataResult = new StreamReader(
                                    enterpriseActivationResponse.GetResponseStream()).ReadToEnd();
                                var licenses = req.GetEnterpriseLicenses(dataResult);
                                // An empty list returns false before anything is written to the
                                // registry.
                                if (licenses.Count == 0)
                                {
                                    _lastException = new WebException("The licence service's answer holds no valid licence.");
                                    return false;
                                }

                                storage = new RegistryLicenseStorage(_enterpriseRegistryHive);
                                licenses.ForEach(
                                    lic =>
                                    {
                                        lic.StoreState(storage);
                                    });
                                req.DeleteStoredState(new RegistryLicenseStorage(
                                    _registryHive));

                                LoadLicensingState(req);
                                LicenseManager.Unlock();
                                LicenseManager.LogicalProcessorCount =
                                    req.GetLogicalProcessorCount(Environment.ProcessorCount);

                                if (reactivate)
                                {
                                    req.UnlockWithoutStoringState();
                                    req.DeleteStoredState(new RegistryLicenseStorage(
                                        _registryHive));
                                }

                                return true;
                            }
                            else
                            {
                                _lastException = new WebException("Status was not OK");
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _lastException = ex;
                return false;
            }
        }

        #region nested classes

        /// <summary>
        /// The stage kind and timeout come from the embedded table at byte offsets 1984 and 1980;
        /// each Int32 takes four bytes, so the two fields are adjacent (1980 to 1983 and 1984 to
        /// 1987).
        /// </summary>
        private class ServiceLicenseRequest : LicenseRequestBase
        {
            public ServiceLicenseRequest(string address)
                : base((StageKind)EmbeddedDataReader.ReadInt32(1984), address) {}

            public override void ConfigureRequest(HttpWebRequest request)
            {
                base.ConfigureRequest(request);
                if (request != null)
                {
                    request.Timeout = EmbeddedDataReader.ReadInt32(1980);
                }
            }
        }

        #endregion
    }
}
