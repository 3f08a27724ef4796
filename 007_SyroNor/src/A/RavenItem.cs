namespace A
{

internal sealed class RavenItem
{
/// <summary>
/// Instance is never set, so reads always give null.
/// </summary>
internal static readonly RavenItem Instance;
}
}
