/*
 * Returns a string array's length widened to nuint; a null array throws.
 */
namespace Sentinels {
   internal sealed class StringArrayLengths {
      internal static nuint GetLength(string[] array) {
         return (nuint)array.Length;
      }
   }
}
