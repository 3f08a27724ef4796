/*
 * Declares a sealed class holding one static readonly field of its own type.
 */
namespace SyroNor.Core.Monitoring
{
    internal sealed class WindowEventArgs
    {

        #region Internal Fields

        internal static readonly WindowEventArgs idDisposed;

        #endregion

    }
}
