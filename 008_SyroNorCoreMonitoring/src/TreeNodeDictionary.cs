/*
 * Declares a sealed class holding one static, assignable System.Timers.ElapsedEventHandler field.
 */
namespace SyroNor.Core.Monitoring
{
    internal sealed class TreeNodeDictionary
    {

        #region Internal Fields

        internal static System.Timers.ElapsedEventHandler idDisposed;

        #endregion

    }
}
