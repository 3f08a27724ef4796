/*
 * Unboxes an object to bool; a null or non-bool value makes the cast throw.
 */
namespace Sentinels {
   internal sealed class BoolConverter {
      internal static bool ToBool(object value) {
         return (bool)value;
      }
   }
}
