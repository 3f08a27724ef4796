namespace A
{

internal sealed class UmberItem
{
/// <summary>
/// Nothing sets this field, so every read returns null.
/// </summary>
protected internal static readonly UmberItem Instance;
}
}
