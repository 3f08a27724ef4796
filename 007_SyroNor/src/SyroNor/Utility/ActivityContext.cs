#define CODE_ANALYSIS

namespace SyroNor.Utility
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Xml.Linq;

    /// <summary>
    /// Utility class to help with protecting the use of a .NET component.
    /// </summary>
    internal static class ActivityContext
    {
        private static readonly DSACryptoServiceProvider cryptoProvider;
        private static Exception lastException;
        private static readonly bool isEnabled;
        
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "CryptoProvider requires non-trivial instantiation.")]
        static ActivityContext()
        {
            cryptoProvider = ActivatorLoader.names;
            lastException = ToolboxInvoker.names;
            // The flag is fixed once per application domain. It cannot change after the type is
            // first used.
            isEnabled = ActionList.FindConfig(476) != 0;
            Initialize();
        }

        public static string FindConfig()
        {
            return SolutionLoader.names.Invoke();
        }

        public static Exception iw()
        {
            return OutlineLayout.names.Invoke();
        }

        /// <summary>
        /// Initializes the trial machine key.
        /// </summary>
        /// <param name="companyName">The name the component is licensed to.</param>
        /// <param name="productName">The name of the product.</param>
        /// <param name="productVersion">The version of the product.</param>
        /// <param name="privateKey">The private key.</param>
        public static void FindConfig(
            string companyName, string productName, string productVersion, string privateKey)
        {
            VectorDesigner.names.Invoke(
                companyName, productName, productVersion, privateKey);
        }

        /// <summary>
        /// Gets the exception of the last verification. This will be <c>null</c> if the verification passed without exceptions.
        /// </summary>
        /// <returns>Returns an <see cref="Exception"/> instance for any error which occurred during the verification.</returns>
        public static Exception LoadPlugin()
        {
            return BookmarkAttribute.names.Invoke();
        }

        public static string FindConfig(string path)
        {
            return VectorList.names.Invoke(path);
        }

        /// <summary>
        /// Returns the remaining validity of the licence at the path, or TimeSpan.MinValue when the
        /// file check fails, the text cannot be parsed, a signature element is missing, the
        /// signature does not verify or the resolver checks fail. Callers must treat MinValue as
        /// "not licensed", not as a negative duration.
        /// </summary>
        public static TimeSpan iy(string path)
        {
            if (Addin.FindConfig(path))
            {
                string licenseText = Stub.FindConfig(path);
                XDocument document = LineFactory.names;
                try
                {
                    document = ToolbarTree.FindConfig(CommandTree.FindConfig(VectorSite.FindConfig(), SolutionEditor.FindConfig(licenseText)));
                }

                catch (FormatException ex)
                {
                    // Only a FormatException from parsing is recorded here for later reads of the
                    // last error. Any other exception thrown while reading or parsing leaves this
                    // method uncaught.
                    lastException = ex;

                    return TimeSpan.MinValue;
                }

                // SingleOrDefault gives null when the element is absent, which the null check
                // below treats as failure. It throws when the element occurs more than once, so a
                // duplicated element raises an exception instead of returning MinValue.
                var signData = IconSettings.FindConfig(document, DriveFactory.FindConfig(OptionsDictionary.FindConfig(1396))).Elements(DriveFactory.FindConfig(OptionsDictionary.FindConfig(1405))).SingleOrDefault();
                var signature = IconSettings.FindConfig(document, DriveFactory.FindConfig(OptionsDictionary.FindConfig(1396))).Elements(DriveFactory.FindConfig(OptionsDictionary.FindConfig(1416))).SingleOrDefault();

                // Both elements must be present before any signature work is done. A licence with
                // only one of them falls through to MinValue.
                if (signData != null && signature != null)
                {
                    var resolver = ix();

                    // The signature is verified before the resolver's own checks are consulted, so
                    // those checks only run on signed content.
                    if (VerifySignature(resolver, ComponentToken.FindConfig(signData), ComponentToken.FindConfig(signature)))
                    {
                        if (resolver.UpdatePackage())
                        {
                            // A true result here rejects the licence even after the signature
                            // passed. Only a false result reaches the time calculation.
                            if (!resolver.PrintDirectory())
                            {
                                return OptionsTable.FindConfig(resolver.ChangeDatabase);
                            }
                        }
                    }
                }
            }

            // Any path that does not return a duration ends here with the same MinValue. A caller
            // cannot tell a missing file from a failed signature by the result alone.
            return TimeSpan.MinValue;
        }

        /// <summary>
        /// Gets whether the license of the specified path has the required product options.
        /// </summary>
        /// <param name="path">The path of the license to verify.</param>
        /// <param name="productOptions">The product options to query with.</param>
        /// <returns>Returns <c>true</c> if the license has the specified product options; otherwise returns <c>false</c>.</returns>
        public static bool FindConfig(string path, int productOptions)
        {
            return ClientQueue.names.Invoke(path, productOptions);
        }

        /// <summary>
        /// Gets whether the license of the specified path has the required product options.
        /// </summary>
        /// <param name="path">The path of the license to verify.</param>
        /// <param name="productOptions">The product options to query with.</param>
        /// <returns>Returns <c>true</c> if the license has the specified product options; otherwise returns <c>false</c>.</returns>
        public static bool FindConfig(string path, string platform, int productOptions)
        {
            return PackageStack.names.Invoke(path, platform, productOptions);
        }

        public static bool FindConfig(string path, int productOptions, out bool wasKeySet)
        {
            return NetworkQueue.names.Invoke(path, productOptions, out wasKeySet);
        }

        public static bool FindConfig(string path, string platform, int productOptions, out bool wasKeySet)
        {
            return MemoryContext.names.Invoke(path, platform, productOptions, out wasKeySet);
        }

        /// <summary>
        /// Gets whether the license is valid and has the specified product options.
        /// </summary>
        /// <param name="license">The license to verify.</param>
        /// <param name="platform">The platform to verify (WindowsCE, Full).</param>
        /// <param name="productOptions">The product options to query with.</param>
        /// <returns>Returns <c>true</c> if the specified license is valid and has the specified product options; otherwise <c>false</c>.</returns>
        public static bool LoadPlugin(string license, string platform, int productOptions)
        {
            return DialogStream.names.Invoke(license, platform, productOptions);
        }

        /// <summary>
        /// Gets whether the license of the specified path has the required platform.
        /// </summary>
        /// <param name="path">The path of the license to verify.</param>
        /// <param name="platform">The platform to verify (WindowsCE, Full).</param>
        /// <returns>Returns <c>true</c> if the license has the specified platform; otherwise returns <c>false</c>.</returns>
        public static bool FindConfig(string path, string platform)
        {
            return ResourceList.names.Invoke(path, platform);
        }

        /// <summary>
        /// Gets whether the license is valid.
        /// </summary>
        /// <param name="license">The license to verify.</param>
        /// <param name="platform">The platform to verify (WindowsCE, Full).</param>
        /// <returns>Returns <c>true</c> if the specified license is valid; otherwise <c>false</c>.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Getting bytes of this string to verify, cannot be changed to upper or it will break verification.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "License checking should always just fail silently and not give away too much information about what it going on.")]
        internal static bool LoadPlugin(string license, string platform)
        {
            return PluginResolver.names.Invoke(license, platform);
        }

        /// <summary>
        /// Failures in this method must not reach the application.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Under no circumstances can this break the application.")]
        internal static void iz(string path)
        {
            RegistryResolver.names.Invoke(path);
        }

        private static void VerifyLicense(string license, XElement signData, XElement signature, string platform)
        {
            DirectoryCollection.names.Invoke(license, signData, signature, platform);
        }

        private static void Initialize()
        {
            ServerLayout.names.Invoke();
        }

        /// <summary>
        /// No public exception types are exposed from verification.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Don't want exception types to be exposed.")]
        private static bool VerifySignature(ToolbarResolver licenseVerifier, string signData, string signature)
        {
            return ResourceAttribute.names.Invoke(licenseVerifier, signData, signature);
        }

        private static ToolbarResolver ix()
        {
            return MenuItemHelper.names.Invoke();
        }

        /// <summary>
        /// The three character checks below test against the same set, so licence text, key text
        /// and signature text accept exactly the same characters. Changing one set means changing
        /// all three lookups if they are to stay in step.
        /// </summary>
        private static bool IsAllowedCharacter(char c1)
        {
            return OptionsDictionary.FindConfig(3771).Contains(c1);
        }

        private static bool IsAllowedKeyCharacter(char c1)
        {
            return OptionsDictionary.FindConfig(3771).Contains(c1);
        }

        private static bool IsAllowedSignatureCharacter(char c1)
        {
            return OptionsDictionary.FindConfig(3771).Contains(c1);
        }
    }
}
