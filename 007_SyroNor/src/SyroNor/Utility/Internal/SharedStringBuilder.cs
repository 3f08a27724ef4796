/*
 * One StringBuilder kept in a static field, so all users append to the same buffer.
 */
using System.Text;

namespace SyroNor.Utility.Internal
{
    internal sealed class SharedStringBuilder
    {
        internal static StringBuilder Value;
    }
}
