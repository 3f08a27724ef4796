/*
 * Allocates a ParameterExpression array of the given length with every slot null, ready to be
 * filled.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class ParameterExpressionArrayFactory
    {
        internal static System.Linq.Expressions.ParameterExpression[] Create(int length)
        {
            return new System.Linq.Expressions.ParameterExpression[length];
        }
    }
}
