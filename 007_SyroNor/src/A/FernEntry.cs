namespace A
{

internal sealed class FernEntry
{
/// <summary>
/// Nothing sets this field, so every read returns null.
/// </summary>
internal static readonly FernEntry Instance;
}
}
