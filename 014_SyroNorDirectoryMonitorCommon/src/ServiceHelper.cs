/*
 * Finds and controls the Windows service for a named monitor instance, whose service name is a
 * fixed prefix, a dollar sign and the instance name. GetService keeps one ServiceController in a
 * static field, and the start, stop and command methods all get their controller through it, so
 * they share that cached instance. The WMI methods work separately: one reads a property of the
 * instance's service and one sets its credentials. A static timer sends a custom heartbeat command
 * to the running service until it is stopped. Defining CODE_ANALYSIS keeps the SuppressMessage
 * attribute in the compiled assembly, because that attribute is conditional on this symbol.
 */
#define CODE_ANALYSIS

using System;
using System.Globalization;
using System.Management;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using App.Messages;
using SyroNor.Core.Logging;

namespace SyroNor.DirectoryMonitor.Common
{
    public static class ServiceHelper
    {
        private const string ServiceName = "DirectoryMonitor";

        /// <summary>
        /// Twenty minutes (20 * 60 = 1200 seconds), used by the StartService and StopService
        /// overloads that take no timeout.
        /// </summary>
        private const int DefaultOperationTimeoutInSeconds = 20*60;

        /// <summary>
        /// Custom control codes passed to ExecuteCommand must lie between 128 and 255, and the
        /// running service decides what this one does.
        /// </summary>
        private const int HeartbeatCommand = 129;

        /// <summary>
        /// Non-null only between StartServiceHeartbeat and StopServiceHeartbeat; the null check in
        /// each makes repeated calls do nothing.
        /// </summary>
        private static Timer _heartbeatTimer;

        /// <summary>
        /// The last controller GetService returned, reused while it names the same instance and its
        /// handle stays usable.
        /// </summary>
        private static ServiceController _serviceController;

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Critical section where failures cannot be allowed to crash the application.")]
        public static ServiceController GetService(string instanceName)
        {
            try
            {
                // For instance "Alpha" this gives "DirectoryMonitor$Alpha"; both name comparisons
                // below ignore case.
                string instanceServiceName = ServiceName + "$" + instanceName;

                // A controller cached for another instance is dropped without disposing it, since a
                // caller may still be using it.
                if (_serviceController != null
                    && !_serviceController.ServiceName.Equals(
                        instanceServiceName,
                        StringComparison.OrdinalIgnoreCase))
                {
                    _serviceController = null;
                }

                if (_serviceController != null)
                {
                    // Refresh reloads the status the controller had cached, so callers read the
                    // current state and not the state from the previous lookup.
                    _serviceController.Refresh();

                    try
                    {
                        // A missing, closed or invalid handle means the cached controller can no
                        // longer reach the service, so it is disposed and looked up again below.
                        if (_serviceController.ServiceHandle == null
                            || _serviceController.ServiceHandle.IsClosed
                            || _serviceController.ServiceHandle.IsInvalid)
                        {
                            _serviceController.Dispose();
                            _serviceController = null;
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        if (_serviceController != null)
                        {
                            _serviceController.Dispose();
                            _serviceController = null;
                        }
                    }
                }

                if (_serviceController == null)
                {
                    // Array.Find returns null when no installed service has the name, so an
                    // instance that is not installed yields null.
                    _serviceController = Array
                        .Find(
                            ServiceController.GetServices(),
                            service
                                => service.ServiceName
                                    .Equals(
                                        instanceServiceName,
                                        StringComparison.OrdinalIgnoreCase));
                }

                return _serviceController;
            }
            catch (Exception ex)
            {
                // Any failure is logged and returned as null, the same result as a missing
                // service, so callers cannot tell the two apart.
                Log.Error(
                    ex,
                    ResourceStrings.GetString(10292),
                    ResourceStrings.GetString(3335),
                    instanceName);
                return null;
            }
        }

        /// <summary>
        /// Runs a WMI query for the instance's service and returns one property of the first result
        /// as text, or an empty string when nothing matches or one of the caught exceptions occurs.
        /// </summary>
        public static string GetServiceUser(string instanceName)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher(
                    new SelectQuery(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            ResourceStrings.GetString(10373),
                            ResourceStrings.GetString(3335),
                            instanceName))))
                {
                    foreach (var service in searcher.Get())
                    {
                        return service[ResourceStrings.GetString(10490)].ToString();
                    }
                }
            }
            catch (COMException ex)
            {
                Log.Warn(ex, ResourceStrings.GetString(10509));
            }
            catch (ManagementException ex)
            {
                Log.Warn(ex, ResourceStrings.GetString(10509));
            }
            catch (UnauthorizedAccessException ex)
            {
                Log.Warn(ex, ResourceStrings.GetString(10509));
            }
            catch (ArgumentNullException ex)
            {
                // The query text comes from the hidden string table, which is not in the build.
                Log.Warn(ex, ResourceStrings.GetString(10509));
            }
            catch (NotImplementedException ex)
            {
                // WMI is Windows-only; Mono has no implementation.
                Log.Warn(ex, ResourceStrings.GetString(10509));
            }

            return string.Empty;
        }

        public static void SetServiceCredentials(string instanceName, string userName, string password)
        {
            try
            {
                using (var managementObject = new ManagementObject(
                    new ManagementPath(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            ResourceStrings.GetString(10588),
                            ResourceStrings.GetString(10637) + instanceName))))
                {
                    var methodArguments = new object[] { userName, password };
                    // The user name and password are the method's two arguments. Failures of the
                    // caught types are only logged, so the caller gets no sign that the change did
                    // not happen.
                    managementObject.InvokeMethod(ResourceStrings.GetString(10672), methodArguments);
                }
            }
            catch (COMException ex)
            {
                Log.Warn(ex, ResourceStrings.GetString(10685));
            }
            catch (ManagementException ex)
            {
                Log.Warn(ex, ResourceStrings.GetString(10685));
            }
            catch (ArgumentNullException ex)
            {
                // The object path comes from the hidden string table, which is not in the build.
                Log.Warn(ex, ResourceStrings.GetString(10685));
            }
            catch (NotImplementedException ex)
            {
                // WMI is Windows-only; Mono has no implementation.
                Log.Warn(ex, ResourceStrings.GetString(10685));
            }
        }

        /// <summary>
        /// Uses the twenty-minute default timeout.
        /// </summary>
        public static bool StopService(string instanceName, bool waitForCompletion)
        {
            return StopService(
                instanceName,
                waitForCompletion,
                DefaultOperationTimeoutInSeconds);
        }

        /// <summary>
        /// Returns true whenever the service exists, even when it was already stopped or stopping,
        /// and returns false only when GetService yields null.
        /// </summary>
        public static bool StopService(string instanceName, bool waitForCompletion, int timeout)
        {
            var serviceController = GetService(instanceName);
            if (serviceController != null)
            {
                // A service that is already stopped or stopping is left alone, so no second stop
                // request is sent.
                if (serviceController.Status != ServiceControllerStatus.Stopped &&
                    serviceController.Status != ServiceControllerStatus.StopPending)
                {
                    Log.Debug(ResourceStrings.GetString(10754), serviceController.DisplayName);
                    serviceController.Stop();
                    if (waitForCompletion)
                    {
                        // A timeout of zero or less waits with no limit. A positive one lets
                        // WaitForStatus throw a TimeoutException to the caller once it runs out.
                        if (timeout > 0)
                        {
                            serviceController.WaitForStatus(
                                ServiceControllerStatus.Stopped,
                                TimeSpan.FromSeconds(timeout));
                        }
                        else
                        {
                            serviceController.WaitForStatus(ServiceControllerStatus.Stopped);
                        }
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the twenty-minute default timeout.
        /// </summary>
        public static bool StartService(string instanceName, bool waitForCompletion)
        {
            return StartService(
                instanceName,
                waitForCompletion,
                DefaultOperationTimeoutInSeconds);
        }

        /// <summary>
        /// Returns true only when a start or continue was issued; a service that is missing,
        /// running or in a pending state gives false.
        /// </summary>
        public static bool StartService(string instanceName, bool waitForCompletion, int timeout)
        {
            var serviceController = GetService(instanceName);
            if (serviceController != null)
            {
                if (serviceController.Status == ServiceControllerStatus.Stopped ||
                    serviceController.Status == ServiceControllerStatus.Paused)
                {
                    Log.Debug(ResourceStrings.GetString(10801), serviceController.DisplayName);
                    // Paused services are resumed with Continue, because Start applies only to a
                    // stopped service.
                    if (serviceController.Status == ServiceControllerStatus.Stopped)
                    {
                        serviceController.Start();
                    }
                    else if (serviceController.Status == ServiceControllerStatus.Paused)
                    {
                        serviceController.Continue();
                    }

                    if (waitForCompletion)
                    {
                        if (timeout > 0)
                        {
                            serviceController.WaitForStatus(
                                ServiceControllerStatus.Running,
                                TimeSpan.FromSeconds(timeout));
                        }
                        else
                        {
                            // Unlike StopService, a timeout of zero or less still limits the wait
                            // here, to five minutes.
                            serviceController.WaitForStatus(
                                ServiceControllerStatus.Running,
                                TimeSpan.FromMinutes(5));
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the command was sent to a running service. A missing or
        /// non-running service, or an InvalidOperationException from the call, gives false.
        /// </summary>
        public static bool SendServiceCommand(string instanceName, int serviceCommand)
        {
            try
            {
                var serviceController = GetService(instanceName);
                if (serviceController != null)
                {
                    if (serviceController.Status == ServiceControllerStatus.Running)
                    {
                        serviceController.ExecuteCommand(serviceCommand);
                        return true;
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                Log.Error(
                    ex,
                    ResourceStrings.GetString(10848),
                    serviceCommand,
                    instanceName);
            }

            return false;
        }

        public static void StartServiceHeartbeat(string instanceName)
        {
            if (_heartbeatTimer == null)
            {
                // The callback captures the instance name from the first call, so later calls with
                // another name keep sending to the first instance until the heartbeat is stopped.
                // The due time and period come from HashConstants.
                _heartbeatTimer = new Timer(
                    state
                        => SendServiceCommand(
                            instanceName,
                            HeartbeatCommand),
                    null,
                    HashConstants.GetInt32(1128),
                    HashConstants.GetInt32(1132));

                Log.Debug(ResourceStrings.GetString(10939), HashConstants.GetInt32(1144));
            }
        }

        public static void StopServiceHeartbeat()
        {
            if (_heartbeatTimer != null)
            {
                // Disposing stops further callbacks from being scheduled, and clearing the field
                // lets a later StartServiceHeartbeat create a new timer.
                _heartbeatTimer.Dispose();
                _heartbeatTimer = null;

                Log.Debug(ResourceStrings.GetString(11064));
            }
        }
    }
}
