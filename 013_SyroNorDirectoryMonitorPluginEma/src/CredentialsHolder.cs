/*
 * Holds one ICredentialsByHost in a static slot shared app-wide, replaced on each assignment.
 */
using System.Net;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class CredentialsHolder {
        internal static ICredentialsByHost Value;
    }
}
