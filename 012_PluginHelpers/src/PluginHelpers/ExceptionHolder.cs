/*
 * Static field that holds one shared Exception, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class ExceptionHolder {

        internal static System.Exception Value;
    }
}
