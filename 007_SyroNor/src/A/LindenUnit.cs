namespace A
{

internal sealed class LindenUnit
{
/// <summary>
/// Instance is never assigned here, so it always reads null.
/// </summary>
internal static readonly LindenUnit Instance;
}
}
