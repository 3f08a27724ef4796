/*
 * Returns true when an IntPtr and an nint differ; nint is another name for IntPtr.
 */
namespace PluginHelpers {
    internal sealed class IntPtrComparer {

        internal static bool NotEqual(System.IntPtr left, nint right) {
            return left != right;
        }
    }
}
