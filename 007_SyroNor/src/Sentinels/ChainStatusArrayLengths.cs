/*
 * Returns an X509ChainStatus array's length widened to nuint; a null array throws.
 */
namespace Sentinels {
   internal sealed class ChainStatusArrayLengths {
      internal static nuint GetLength(global::System.Security.Cryptography.X509Certificates.X509ChainStatus[] array) {
         return (nuint)array.Length;
      }
   }
}
