/*
 * Declares a sealed class holding one static readonly field of its own type.
 */
namespace SyroNor.Core.Monitoring
{
    internal sealed class TreeNodeSettings
    {

        #region Internal Fields

        internal static readonly TreeNodeSettings idDisposed;

        #endregion

    }
}
