namespace A
{

internal sealed class AmberUnit
{
/// <summary>
/// No static constructor sets this field, so every read returns null.
/// </summary>
internal static readonly AmberUnit Instance;
}
}
