/*
 * A static object slot shared by the whole process; readers must cast it to the stored type.
 */
namespace A
{
    internal sealed class SharedState
    {
        internal static object Value;
    }
}
