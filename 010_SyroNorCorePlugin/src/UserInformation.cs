using System;

namespace SyroNor.Core.Plugin
{
    /// <summary>
    /// Who made a change: the account, the machine and address it came from, and the process.
    /// </summary>
    [Serializable]
    public class UserInformation
    {
        public UserInformation(string userName, string machineName, string ipAddress, string processName)
        {
            UserName = userName;
            MachineName = machineName;
            IpAddress = ipAddress;
            ProcessName = processName;
        }

        public string UserName { get; private set; }

        public string MachineName { get; private set; }

        public string IpAddress { get; private set; }

        public string ProcessName { get; private set; }
    }
}
