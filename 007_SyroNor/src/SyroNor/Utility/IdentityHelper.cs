using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace SyroNor.Utility
{
    /// <summary>
    /// Who and where this process runs.
    /// </summary>
    public static class IdentityHelper
    {
        /// <summary>
        /// The IP addresses of this machine (IPv4 first, loopback left out).
        /// </summary>
        /// <returns>The addresses, or null when there are none or they cannot be read.</returns>
        public static IEnumerable<string> GetCurrentIpAddresses()
        {
            try
            {
                List<string> addresses = Dns.GetHostAddresses(Dns.GetHostName())
                    .Where(a => !IPAddress.IsLoopback(a))
                    .OrderBy(a => a.AddressFamily == AddressFamily.InterNetwork ? 0 : 1)
                    .Select(a => a.ToString())
                    .ToList();
                return addresses.Count == 0 ? null : addresses;
            }
            catch (SocketException)
            {
                return null;
            }
        }

        /// <summary>
        /// The user this process runs as, as DOMAIN\user.
        /// </summary>
        public static string GetCurrentUserName()
        {
            return Environment.UserDomainName + "\\" + Environment.UserName;
        }
    }
}
