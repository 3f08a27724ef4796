/*
 * Static, writable slot for one DSACryptoServiceProvider. It is null until some code assigns it.
 */
using System.Security.Cryptography;

namespace SyroNor.Utility.Internal
{
    internal sealed class SharedDsaProvider
    {
        internal static DSACryptoServiceProvider Value;
    }
}
