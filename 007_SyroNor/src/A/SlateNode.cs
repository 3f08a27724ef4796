namespace A
{

internal sealed class SlateNode
{
/// <summary>
/// Nothing sets this field, so every read returns null.
/// </summary>
protected internal static readonly SlateNode Instance;
}
}
