/*
 * Declares a sealed class holding one static readonly field of its own type.
 */
namespace SyroNor.Core.Monitoring
{
    internal sealed class TemplateService
    {

        #region Protected/Internal Fields

        protected internal static readonly TemplateService idDisposed;

        #endregion

    }
}
