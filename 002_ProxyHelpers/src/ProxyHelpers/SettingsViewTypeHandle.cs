/*
 * Returns the RuntimeTypeHandle of ExecuteApplicationsSettingsView; Type.GetTypeFromHandle
 * converts it back into a Type.
 */
using SyroNor.DirectoryMonitor.Plugin.ExecuteApplications.UI;
namespace ProxyHelpers {
internal sealed class SettingsViewTypeHandle{
            internal static System.RuntimeTypeHandle Get()
            {
                return typeof(ExecuteApplicationsSettingsView).TypeHandle;
            }
        }
}
