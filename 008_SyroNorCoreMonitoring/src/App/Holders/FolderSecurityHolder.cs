/*
 * Holds one static DirectorySecurity object reachable by any code in this assembly.
 */
using System.Security.AccessControl;
namespace App.Holders
{
    internal sealed class FolderSecurityHolder
    {
        internal static System.Security.AccessControl.DirectorySecurity FolderSecurity;
    }
}
