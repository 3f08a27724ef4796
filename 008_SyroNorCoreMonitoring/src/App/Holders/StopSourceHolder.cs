/*
 * Stores one static CancellationTokenSource for this assembly, null until assigned.
 */
using System.Threading;
namespace App.Holders
{
    internal sealed class StopSourceHolder
    {
        internal static System.Threading.CancellationTokenSource StopSource;
    }
}
