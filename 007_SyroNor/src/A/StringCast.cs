namespace A
{

internal sealed class StringCast
{
/// <summary>
/// A null value returns null. Any non-string value throws InvalidCastException.
/// </summary>
internal static string FromObject(object value)
{
return (string)value;
}
}
}
