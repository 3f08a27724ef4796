namespace A
{

internal sealed class CharArrayFactory
{
/// <summary>
/// A negative length throws OverflowException. The new array holds only '\0' characters.
/// </summary>
internal static char[] Create(int length)
{
return new char[length];
}
}
}
