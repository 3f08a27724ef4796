namespace A
{

internal sealed class TundraEntry
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
internal static readonly TundraEntry Instance;
}
}
