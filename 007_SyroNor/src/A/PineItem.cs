namespace A
{

internal sealed class PineItem
{
/// <summary>
/// Nothing sets this field, so every read returns null.
/// </summary>
protected internal static readonly PineItem Instance;
}
}
