/*
 * Returns a byte array's length widened to nuint; a null array throws.
 */
namespace Sentinels {
   internal sealed class ByteArrayLengths {
      internal static nuint GetLength(byte[] array) {
         return (nuint)array.Length;
      }
   }
}
