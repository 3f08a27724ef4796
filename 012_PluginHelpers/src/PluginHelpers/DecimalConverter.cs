/*
 * Converts a decimal to an int by truncating toward zero, so 2.9m gives 2 and -2.9m gives -2;
 * values beyond the int range throw OverflowException.
 */
namespace PluginHelpers {
    internal sealed class DecimalConverter {

        internal static int ToInt32(decimal value) {
            return ((int)(value));
        }
    }
}
