using System.ServiceModel;

namespace SyroNor.DirectoryMonitor.Common.Communication
{
    /// <summary>The one service object MonitoringControlHost serves; it hands calls to the MonitorManager.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public sealed class MonitoringControlService : IMonitoringControlService
    {
        private readonly MonitorManager manager;

        public MonitoringControlService(MonitorManager manager)
        {
            this.manager = manager;
        }

        public void Refresh()
        {
            manager.Refresh();
        }
    }
}
