/*
 * Returns a string array's length as nuint; a null array throws.
 */
namespace ProxyHelpers {
internal sealed class StringArrayLength{
            internal static nuint Get(string[] values)
            {
                return (nuint)values.Length;
            }
        }
}
