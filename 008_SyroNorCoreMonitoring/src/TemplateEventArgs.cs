/*
 * Declares a sealed class holding two static readonly fields of its own type; only their declared
 * access differs.
 */
namespace SyroNor.Core.Monitoring
{
    internal sealed class TemplateEventArgs
    {

        #region Protected/Internal Fields

        protected internal static readonly TemplateEventArgs idDisposed;
        internal static readonly TemplateEventArgs rootLock;

        #endregion

    }
}
