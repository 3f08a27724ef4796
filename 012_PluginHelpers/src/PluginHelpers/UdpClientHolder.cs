/*
 * Static field that holds one shared UdpClient, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class UdpClientHolder {

        internal static System.Net.Sockets.UdpClient Value;
    }
}
