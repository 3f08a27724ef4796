/*
 * Allocates a zero-filled byte array of the given length; a negative length throws.
 */
namespace Sentinels {
   internal sealed class ByteArrayAllocator {
      internal static byte[] Allocate(int length) {
         return new byte[length];
      }
   }
}
