using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace SyroNor.Utility
{
    /// <summary>
    /// Name resolution helpers.
    /// </summary>
    public static class DnsHelper
    {
        /// <summary>
        /// Whether the machine name means this machine (empty, ".", localhost, this machine's
        /// name, or a name/address that resolves to one of this machine's addresses).
        /// </summary>
        public static bool IsLocalMachine(string machineName)
        {
            if (string.IsNullOrEmpty(machineName))
                return true;

            string name = machineName.Trim().TrimStart('\\');
            if (name == "." || name.Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                name.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return true;

            try
            {
                IPAddress[] addresses = Dns.GetHostAddresses(name);
                if (addresses.Any(IPAddress.IsLoopback))
                    return true;
                IPAddress[] local = Dns.GetHostAddresses(Dns.GetHostName());
                return addresses.Any(a => local.Contains(a));
            }
            catch (SocketException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
