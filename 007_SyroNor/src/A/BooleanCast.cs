namespace A
{

internal sealed class BooleanCast
{
/// <summary>
/// Unboxing null throws NullReferenceException. A boxed value of another type throws
/// InvalidCastException.
/// </summary>
internal static bool FromObject(object value)
{
return (bool)value;
}
}
}
