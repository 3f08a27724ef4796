namespace A
{

internal sealed class RavenToken
{
/// <summary>
/// Instance is readonly with no initializer, so it is always null.
/// </summary>
internal static readonly RavenToken Instance;
}
}
