/*
 * Holds one SecurityIdentifier in a static field shared by the whole process, null until assigned.
 */
using System.Security.Principal;
namespace A
{
    internal sealed class SharedSecurityIdentifier
    {
        internal static SecurityIdentifier Value;
    }
}
