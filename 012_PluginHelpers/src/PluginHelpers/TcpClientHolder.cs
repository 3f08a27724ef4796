/*
 * Static field that holds one shared TcpClient, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class TcpClientHolder {

        internal static System.Net.Sockets.TcpClient Value;
    }
}
