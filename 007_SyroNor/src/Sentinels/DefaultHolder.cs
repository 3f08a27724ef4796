/*
 * Declares a static readonly instance field with no initializer, so it reads as null.
 */
namespace Sentinels {
   internal sealed class DefaultHolder {
      protected internal static readonly DefaultHolder Instance;
   }
}
