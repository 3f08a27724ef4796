using System.ServiceModel;

namespace SyroNor.DirectoryMonitor.Common.Communication
{
    /// <summary>What a client can ask of the monitoring process over the control endpoint.</summary>
    [ServiceContract]
    public interface IMonitoringControlService
    {
        /// <summary>Asks the process to take up changed settings (MonitorManager.Refresh).</summary>
        [OperationContract]
        void Refresh();
    }
}
