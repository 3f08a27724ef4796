/*
 * Declares a sealed class holding one static readonly field of its own type.
 */
namespace SyroNor.Core.Monitoring
{
    internal sealed class WindowSet
    {

        #region Internal Fields

        internal static readonly WindowSet idDisposed;

        #endregion

    }
}
