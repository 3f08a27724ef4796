namespace A
{

internal sealed class RavenUnit
{
/// <summary>
/// Nothing in this class assigns Instance, so it stays null.
/// </summary>
internal static readonly RavenUnit Instance;
}
}
