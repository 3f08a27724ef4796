namespace A
{

internal sealed class AmberEntry
{
/// <summary>
/// Because the field is readonly and has no initializer, its value is null.
/// </summary>
internal static readonly AmberEntry Instance;
}
}
