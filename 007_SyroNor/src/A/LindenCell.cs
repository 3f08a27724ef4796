namespace A
{

internal sealed class LindenCell
{
/// <summary>
/// Nothing sets this field, so every read returns null.
/// </summary>
protected internal static readonly LindenCell Instance;
}
}
