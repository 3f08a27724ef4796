/*
 * Casts an object to IDisposable, returning null instead of throwing when it doesn't implement the
 * interface.
 */
namespace Sentinels {
   internal sealed class DisposableCast {
      internal static global::System.IDisposable AsDisposable(object value) {
         return value as global::System.IDisposable;
      }
   }
}
