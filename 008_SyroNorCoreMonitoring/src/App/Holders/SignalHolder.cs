/*
 * Holds one static AutoResetEvent, which releases a single waiting thread per Set call.
 */
using System.Threading;
namespace App.Holders
{
    internal sealed class SignalHolder
    {
        internal static System.Threading.AutoResetEvent SignalEvent;
    }
}
