namespace A
{

internal sealed class ZephyrItem
{
/// <summary>
/// Nothing sets this field, so every read returns null.
/// </summary>
protected internal static readonly ZephyrItem Instance;
}
}
