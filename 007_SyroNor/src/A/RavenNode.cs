namespace A
{

internal sealed class RavenNode
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
protected internal static readonly RavenNode Instance;
}
}
