namespace A
{

internal sealed class XenonCell
{
/// <summary>
/// Nothing sets this field, so every read returns null.
/// </summary>
protected internal static readonly XenonCell Instance;
}
}
