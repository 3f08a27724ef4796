/*
 * Allocates a char array of the given length with every element '\0'; a negative length throws.
 */
namespace Sentinels {
   internal sealed class CharArrayAllocator {
      internal static char[] Allocate(int length) {
         return new char[length];
      }
   }
}
