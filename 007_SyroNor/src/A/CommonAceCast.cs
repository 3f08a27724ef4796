using System.Security.AccessControl;

namespace A
{

internal sealed class CommonAceCast
{
/// <summary>
/// A null value returns null. Any other type throws InvalidCastException.
/// </summary>
internal static CommonAce FromObject(object value)
{
return (CommonAce)value;
}
}
}
