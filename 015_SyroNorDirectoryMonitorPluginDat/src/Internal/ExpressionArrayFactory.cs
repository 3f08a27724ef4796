/*
 * Allocates an Expression array of the given length with every slot null, ready to be filled.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class ExpressionArrayFactory
    {
        internal static System.Linq.Expressions.Expression[] Create(int length)
        {
            return new System.Linq.Expressions.Expression[length];
        }
    }
}
