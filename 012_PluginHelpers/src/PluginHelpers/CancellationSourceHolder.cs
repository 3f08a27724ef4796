/*
 * Static field that shares one CancellationTokenSource, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class CancellationSourceHolder {

        internal static System.Threading.CancellationTokenSource Value;
    }
}
