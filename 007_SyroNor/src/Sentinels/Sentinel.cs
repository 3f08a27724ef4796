/*
 * Declares a static readonly Empty field with no initializer, so it reads as null.
 */
namespace Sentinels {
   internal sealed class Sentinel {
       internal static readonly global::Sentinels.Sentinel Empty;
   }
}
