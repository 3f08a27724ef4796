namespace A
{

internal sealed class CedarEntry
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
internal static readonly CedarEntry Instance;
}
}
