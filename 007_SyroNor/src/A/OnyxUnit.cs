namespace A
{

internal sealed class OnyxUnit
{
/// <summary>
/// No initializer or static constructor is present, so Instance is null.
/// </summary>
internal static readonly OnyxUnit Instance;
}
}
