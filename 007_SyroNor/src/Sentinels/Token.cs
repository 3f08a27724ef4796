/*
 * Declares a static readonly Default field with no initializer, so it reads as null.
 */
namespace Sentinels {
   internal sealed class Token {
      internal static readonly global::Sentinels.Token Default;
   }
}
