#define CODE_ANALYSIS

#pragma warning disable 1591

#pragma warning restore 1591

namespace SyroNor.DirectoryMonitor.Common
{
    using App.Messages;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using SyroNor.Utility;

    /// <summary>
    /// Product information.
    /// </summary>
    public static class ProductInfo
    {
        #region Methods

        /// <summary>
        /// Initializes the <see cref="ProductInfo"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Once off initialize of OEM data.")]
        static ProductInfo()
        {
            // Defaults are set first so that every property has a value even when the settings
            // file lists only some keys.
            ProductName = "Directory Monitor";

            ProductUrl = "https://devexpress.com/directorymonitor";

            CompanyName = "Developer Express Inc.";

            CompanyUrl = "https://devexpress.com/";

            // SupportUrl and PurchaseUrl share UrlConstants.DefaultUrl until the settings file
            // gives them their own values.
            SupportUrl = UrlConstants.DefaultUrl;

            SupportEmail = "support@serv.ext";

            PurchaseUrl = UrlConstants.DefaultUrl;

            UpdateUrl =
                "https://developer.mozilla.org/en-US/Add-ons/Install_Manifests?r";

            // Overrides come from the settings file named by PathHelper.OemKeyFile; the defaults
            // above stay in force for any key it does not supply.
            IEnumerable<KeyValuePair<string, string>> value = LicenseChecker.EnumerateSettings(
                PathHelper.OemKeyFile);

            // A null result leaves every property at its built-in default, so the class is still
            // fully initialized without a settings file.
            if (value == null)
            {
                return;
            }

            // Pairs are applied in enumeration order, so if a key appears more than once, the last
            // value read wins.
            foreach (KeyValuePair<string, string> keyValuePair in value)
            {
                string settingName = keyValuePair.Key;

                // Key matching is an exact, case-sensitive string comparison; a key spelled with
                // different casing falls to the default branch and changes nothing.
                switch (settingName)
                {
                    case "ProductName":
                        // Values are assigned as read, so an empty value replaces the default with
                        // an empty string rather than keeping it.
                        ProductName = keyValuePair.Value;
                        break;
                    case "ProductUrl":
                        ProductUrl = keyValuePair.Value;
                        break;
                    case "CompanyName":
                        CompanyName = keyValuePair.Value;
                        break;
                    case "CompanyUrl":
                        CompanyUrl = keyValuePair.Value;
                        break;
                    case "SupportUrl":
                        SupportUrl = keyValuePair.Value;
                        break;
                    case "SupportEmail":
                        SupportEmail = keyValuePair.Value;
                        break;
                    case "PurchaseUrl":
                        PurchaseUrl = keyValuePair.Value;
                        break;
                    case "UpdateUrl":
                        UpdateUrl = keyValuePair.Value;
                        break;
                    // Unknown keys are ignored, so the file may carry settings meant for other
                    // readers without disturbing these properties.
                    default:
                        break;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the product name.
        /// </summary>
        /// <value>
        /// The product name.
        /// </value>
        public static string ProductName{get;private set;}

        /// <summary>
        /// Gets the product URL.
        /// </summary>
        /// <value>
        /// The product URL.
        /// </value>
        [SuppressMessage(
    "Microsoft.Design", 
    "CA1056:UriPropertiesShouldNotBeStrings", 
    Justification = "None")]
        public static string ProductUrl{get;private set;}

        /// <summary>
        /// Gets the name of the company.
        /// </summary>
        /// <value>
        /// The name of the company.
        /// </value>
        public static string CompanyName{get;private set;}

        /// <summary>
        /// Gets the company URL.
        /// </summary>
        /// <value>
        /// The company URL.
        /// </value>
        [SuppressMessage(
    "Microsoft.Design", 
    "CA1056:UriPropertiesShouldNotBeStrings", 
    Justification = "None")]
        public static string CompanyUrl{get;private set;}

        /// <summary>
        /// Gets the support URL.
        /// </summary>
        /// <value>
        /// The support URL.
        /// </value>
        [SuppressMessage(
    "Microsoft.Design", 
    "CA1056:UriPropertiesShouldNotBeStrings", 
    Justification = "None")]
        public static string SupportUrl{get;private set;}

        /// <summary>
        /// Gets the support email.
        /// </summary>
        /// <value>
        /// The support email.
        /// </value>
        public static string SupportEmail{get;private set;}

        /// <summary>
        /// Gets the purchase URL.
        /// </summary>
        /// <value>
        /// The purchase URL.
        /// </value>
        [SuppressMessage(
    "Microsoft.Design", 
    "CA1056:UriPropertiesShouldNotBeStrings", 
    Justification = "None")]
        public static string PurchaseUrl{get;private set;}

        /// <summary>
        /// Gets the automatic update URL.
        /// </summary>
        /// <value>
        /// The update URL.
        /// </value>
        [SuppressMessage(
    "Microsoft.Design", 
    "CA1056:UriPropertiesShouldNotBeStrings", 
    Justification = "None")]
        public static string UpdateUrl{get;private set;}

        #endregion
    }
}
