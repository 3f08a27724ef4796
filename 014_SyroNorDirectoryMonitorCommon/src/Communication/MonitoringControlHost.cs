/*
 * Hosts a MonitoringControlService on a local named pipe so that other processes can control a
 * MonitorManager. The constructor builds the ServiceHost and its single endpoint but does not open
 * it. StartControlHost opens the host only after a license check passes, and disposes itself on an
 * address-in-use or timeout failure. Dispose closes the host if it is open and drops the
 * reference.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using App.Messages;
using SyroNor.Core.Logging;
using SyroNor.Utility;

namespace SyroNor.DirectoryMonitor.Common.Communication
{
    public sealed class MonitoringControlHost : IDisposable
    {
        private ServiceHost _host;

        public MonitoringControlHost(string endPointName, MonitorManager manager)
        {
            // Passing one service instance makes every call reach this same manager.
            var service = new MonitoringControlService(manager);
            var baseAddress = new Uri[1];
            baseAddress[0] = new Uri(string.Format("net.pipe://localhost/{0}", endPointName));

            _host = new ServiceHost(service, baseAddress);

            // The empty relative address puts the endpoint at the base address itself, and the
            // unbounded receive timeout keeps idle sessions from being dropped.
            ServiceEndpoint point = _host.AddServiceEndpoint(typeof(IMonitoringControlService),
                                                            new NetNamedPipeBinding(NetNamedPipeSecurityMode.None)
                                                                {
                                                                    ReceiveTimeout = TimeSpan.MaxValue
                                                                },
                                                            string.Empty);
        }

        public void StartControlHost()
        {
            // When the check fails, the host stays unopened and nothing is logged.
            if (!LicenseChecker.CheckLicense(PathHelper.UnlockKeysFile, 0))
                return;

            var control = _host.BaseAddresses.First().ToString();
            Log.Info("Starting host [EndPoint: '{0}']", control);

            try
            {
                _host.Open();

                Log.Info("Host openned [EndPoint: '{0}']", control);

            }
            catch (AddressAlreadyInUseException ex)
            {
                Log.Error(ex, "Could not start host because the endpoint is still in use [EndPoint: '{0}']", control);
                Dispose();
            }
            catch (TimeoutException ex)
            {
                Log.Error(ex, "Could not start host because the endpoint is still in use [EndPoint: '{0}']", control);
                Dispose();
            }

        }

        public void Dispose()
        {
            if (_host != null)
            {
                if (_host.State != CommunicationState.Closed)
                {
                    // Only an opened host is closed. A host in any other state is just released
                    // when the field is nulled below.
                    if (_host.State == CommunicationState.Opened)
                    {
                        _host.Close();
                    }

                }


            }

            _host = null;
        }
    }
}
