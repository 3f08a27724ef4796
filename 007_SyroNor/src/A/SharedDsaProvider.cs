/*
 * Holds one DSACryptoServiceProvider in a static field shared by the whole process, null until
 * assigned.
 */
using System.Security.Cryptography;
namespace A
{
    internal sealed class SharedDsaProvider
    {
        internal static DSACryptoServiceProvider Value;
    }
}
