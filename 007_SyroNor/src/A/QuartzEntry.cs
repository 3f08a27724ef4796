namespace A
{

internal sealed class QuartzEntry
{
/// <summary>
/// No initializer or static constructor is present, so Instance is null.
/// </summary>
internal static readonly QuartzEntry Instance;
}
}
