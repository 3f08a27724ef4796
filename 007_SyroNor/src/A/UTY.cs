/*
 * Handles license checks: a license document's signed content is verified with a DSA public key
 * kept as XML, and the remaining license time is worked out. Most public and private members
 * forward straight to helper types, so their behavior lives there. The static constructor resets
 * the shared fields and then runs Initialize, so any first use of the class sees a prepared state.
 * The one member with logic of its own, afi, decodes a license file into XML, checks its
 * signature, and returns time left, with TimeSpan.MinValue marking every failure or inapplicable
 * case.
 */
namespace A
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography;
    using System.Xml.Linq;

    internal static class UTY
    {
        /// <summary>
        /// Standard XML DSA public key layout with P, Q, G, Y, J, Seed and PgenCounter children,
        /// the same shape the LTY parser reads by child name.
        /// </summary>
        private const string PublicKeyXml = "<DSAKeyValue><P>4gdC2tDOAzJSWPO1Hrefv19kOVdLx8vS0GCiF8/Bal+IARjNTXIcBGCoX4yUhovJMvPvS8Ra1/75qpzS6CNeQsMN878uixUDbodL2YzvE/8J1VNEz6LcFMypAdpE1lWFdEZKlHvjozPKuTzbHADL/kdCClUEI7KnVFC76g2Cib8=</P><Q>82U1nfubeHJ8dUZStmZ1Ay5zWLE=</Q><G>S3QrMXfy9/SAqTYTTPfQSyktlHCQojFwunV+iot/FE9/83pfpPzSD4ofDUmT55NtmpGoyMVdnAY4QfGPYtBTQjPVTMkJR+e+ITO6ppugjh2yMvH8tVA4uwXJ9rLm1PCg9WFodC4WzMugUcW7vJlqL+4mbacoYlPfzhP63ZFfSnY=</G><Y>hAiHvcG3vJL0KCZQ2Us/mKEvkI6LrpXIuK2MrhmjW9NEvh7fnNaEUsILzUZpmPrZT9uDeDShtitRsxXEdJm2wng/OOKywGuJAkxplv8d1yg9JkYLdv+EZDQ+SCnQ3TKSLQ424DN11P6dlhuFqEqZY+008o0zddA0OX0Da0HhgFg=</Y><J>7bvPgObg4QhxYGDhrnJU+L0gAwvB668Lmm40YV53wunIK2gsV1RM4x+s0YErcgS+tkEFbuj4So3NjeZYs2GJh/BZ/QYjfnPdP5g0orurLLHdOm0cxp5gWDRzTb9Bv5c6NtkP4/NipO71GbUe</J><Seed>M/2CvJaLzpP/jkna+pad1zVgWUM=</Seed><PgenCounter>3g==</PgenCounter></DSAKeyValue>";
        private static DSAParameters keyParameters;
        
        private static DSACryptoServiceProvider provider;
        /// <summary>
        /// Holds the FormatException from afi's decode step, so a caller can see why a license was
        /// rejected.
        /// </summary>
        private static Exception lastError;
        private static bool enabled;
        
        private static KeyValuePair<string, string> cachedEntry;

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "CryptoProvider requires non-trivial instantiation.")]
        static UTY()
        {
            UTY.provider = OYT.Y;
            UTY.lastError = null;
            UTY.enabled = JZY.Y(1240) != 0;
            UTY.cachedEntry = default(KeyValuePair<string, string>);

            // Runs after the fields above are assigned, so Initialize sees the reset values.
            UTY.Initialize();
        }

        public static string Y()
        {
            return YGT.Y();
        }

        public static Exception aff()
        {
            return TGT.Y();
        }

        public static void Y(string e, string x, string y, string @as)
        {
            XGT.Y(e, x, y, @as);
        }

        public static Exception T()
        {
            return IGT.Y();
        }

        public static string Y(string e)
        {
            return HGT.Y(e);
        }

        public static IEnumerable<KeyValuePair<string, string>> afh(string e)
        {
            return MGT.Y(e);
        }

        /// <summary>
        /// Returns TimeSpan.MinValue for any failure: the VNY.Y check fails, the content cannot be
        /// decoded, an element is missing, or the signature does not verify. Only a decode failure
        /// is recorded in lastError.
        /// </summary>
        public static TimeSpan afi(string e)
        {
            if (VNY.Y(e))
            {
                string content = QDY.Y(e);
                XDocument y = null;
                try
                {
                    y = VJY.Y(UJY.Y(WJY.Y(), XOY.Y(content)));
                }
                catch (FormatException ex)
                {
                    UTY.lastError = ex;
                    return TimeSpan.MinValue;
                }
                // SingleOrDefault gives null when the element is absent but throws when more than
                // one element matches, and afi does not catch that.
                XElement contentElement = y.Elements(FJY.Y(NZY.Y(4023))).Elements(FJY.Y(NZY.Y(4032))).SingleOrDefault();
                XElement signatureElement = y.Elements(FJY.Y(NZY.Y(4023))).Elements(FJY.Y(NZY.Y(4043))).SingleOrDefault();
                if (contentElement != null && signatureElement != null)
                {
                    DXY license = UTY.CreateLicense();
                    if (UTY.VerifySignature(license, contentElement.Value, signatureElement.Value))
                    {
                        // The first matching case wins: a license passing KY and not FY returns
                        // the span CDY.Y derives from SG. Otherwise a license with TY set whose
                        // expiry PG passes the ZDY.Y check against now returns expiry minus now.
                        if (license.KY() && !license.FY())
                        {
                            return CDY.Y(license.SG);
                        }
                        if (license.TY && ZDY.Y(license.PG, PDY.Y()))
                        {
                            DateTime expiry = license.PG;
                            DateTime now = PDY.Y();
                            // Both dates go through MDY.Y before subtraction, and HDY.Y turns the
                            // difference into the returned span.
                            return HDY.Y(MDY.Y(ref expiry) - MDY.Y(ref now));
                        }
                    }
                }
            }
            return TimeSpan.MinValue;
        }

        public static bool Y(string e, int x, out bool y)
        {
            return CGT.Y(e, x, out y);
        }

        public static bool Y(string e, string x, int y, out bool @as)
        {
            return AGT.Y(e, x, y, out @as);
        }

        public static bool T(string e, string x, int y)
        {
            return WGT.Y(e, x, y);
        }

        public static bool Y(string e, int x)
        {
            return PGT.Y(e, x);
        }

        public static bool Y(string e, string x, int y)
        {
            return ZGT.Y(e, x, y);
        }

        public static bool Y(string e, string x)
        {
            return OGT.Y(e, x);
        }

        public static void Y(string e, bool x)
        {
            EGT.Y(e, x);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "License checking should always just fail silently and not give away too much information about what it going on.")]
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Getting bytes of this string to verify, cannot be changed to upper or it will break verification.")]
        internal static bool T(string e, string x)
        {
            return NGT.Y(e, x);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Under no circumstances can this break the application.")]
        internal static void afj(string e)
        {
            JGT.Y(e);
        }

        /// <summary>
        /// Built with OXY.AppId as the first base argument. Its request hook runs the base setup on
        /// the outgoing web request first, then TBY.Y.
        /// </summary>
        private class DefaultLicense : DXY
        {
            public DefaultLicense(string e) : base(OXY.AppId, e)
            {
            }
            
            public override void Y(HttpWebRequest e)
            {
                base.Y(e);
                TBY.Y(e);
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Don't want exception types to be exposed.")]
        private static bool VerifySignature(DXY license, string content, string signature)
        {
            return FGT.Y(license, content, signature);
        }

        private static SyroNor.Utility.LicenseErrors GetLicenseErrors(EXY errors)
        {
            return SGT.Y(errors);
        }

        private static void StoreLicense(string path, XElement contentElement, XElement signatureElement, string value)
        {
            DGT.Y(path, contentElement, signatureElement, value);
        }

        private static void WriteLicense(string path, string content, bool overwrite)
        {
            LGT.Y(path, content, overwrite);
        }

        private static DXY CreateLicense()
        {
            return BGT.Y();
        }

        private static void Initialize()
        {
            KGT.Y();
        }
    }
}
