/*
 * Returns a ParameterInfo array's length widened to nuint; a null array throws.
 */
namespace Sentinels {
   internal sealed class ParameterInfoArrayLengths {
      internal static nuint GetLength(global::System.Reflection.ParameterInfo[] array) {
         return (nuint)array.Length;
      }
   }
}
