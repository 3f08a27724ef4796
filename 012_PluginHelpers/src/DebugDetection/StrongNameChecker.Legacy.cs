using System;
using System.Reflection;

namespace DebugDetection
{
    internal sealed partial class StrongNameChecker
    {
        /// <summary>
        /// The path taken before CLR 4 and on Mono: the flat mscoree export. Where mscoree is not
        /// there (Mono on Linux) the check reports a failure like any other.
        /// </summary>
        private static void VerifyStrongNameLegacy(string keyToken)
        {
            bool wasVerified = false;
            bool verified = false;
            string reason = string.Empty;
            try
            {
                verified = StrongNameSignatureVerificationEx(Assembly.GetExecutingAssembly().Location, true, ref wasVerified);
            }
            catch (Exception e)
            {
                reason = e.Message;
            }

            if (!verified)
            {
                throw new Exception("Strong name validation for the assembly '" +
                    Assembly.GetExecutingAssembly().GetName().Name +
                    "'  failed. Assembly not strong-named or is tampered. " + reason);
            }
        }
    }
}
