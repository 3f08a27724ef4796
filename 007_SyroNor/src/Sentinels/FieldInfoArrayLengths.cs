/*
 * Returns a FieldInfo array's length widened to nuint; a null array throws.
 */
namespace Sentinels {
   internal sealed class FieldInfoArrayLengths {
      internal static nuint GetLength(global::System.Reflection.FieldInfo[] array) {
         return (nuint)array.Length;
      }
   }
}
