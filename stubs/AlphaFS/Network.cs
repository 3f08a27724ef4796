// Stand-in for AlphaFS (Alphaleonis.Win32.Network.DriveConnection): connecting to a Windows share
// (WNetAddConnection2 in mpr.dll) can't be done here, so the constructor reports "not supported".
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace Alphaleonis.Win32.Network
{
    /// <summary>A connection to a network share; always refused on this platform.</summary>
    public sealed class DriveConnection : IDisposable
    {
        private const int ErrorNotSupported = 50;

        public DriveConnection(string remoteName, NetworkCredential credentials, bool prompt)
        {
            throw new NetworkInformationException(ErrorNotSupported);
        }

        public void Dispose()
        {
        }
    }
}
