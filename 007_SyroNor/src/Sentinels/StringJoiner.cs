/*
 * Joins four strings in argument order; a null argument counts as an empty string.
 */
namespace Sentinels {
   internal sealed class StringJoiner {
      internal static string Concat(string first, string second, string third, string fourth) {
         return first + second + third + fourth;
      }
   }
}
