/*
 * Returns the RuntimeTypeHandle of the aliased Resources type; Type.GetTypeFromHandle turns the
 * handle back into a Type.
 */
using Resources = SyroNor.DirectoryMonitor.Plugin.ExecuteApplications.OptionsCollection; // the Resources class is OptionsCollection
namespace ProxyHelpers {
internal sealed class ResourcesTypeHandle{
            internal static System.RuntimeTypeHandle Get()
            {
                return typeof(Resources).TypeHandle;
            }
        }
}
