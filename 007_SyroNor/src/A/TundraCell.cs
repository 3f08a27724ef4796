namespace A
{

internal sealed class TundraCell
{
/// <summary>
/// No initializer or static constructor is present, so Instance is null.
/// </summary>
protected internal static readonly TundraCell Instance;
}
}
