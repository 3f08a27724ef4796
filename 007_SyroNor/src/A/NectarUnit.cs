namespace A
{

internal sealed class NectarUnit
{
/// <summary>
/// Nothing sets this field, so every read returns null.
/// </summary>
internal static readonly NectarUnit Instance;
}
}
