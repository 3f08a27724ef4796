namespace A
{

internal sealed class LindenNode
{
/// <summary>
/// No static constructor assigns Instance, so it is null.
/// </summary>
internal static readonly LindenNode Instance;
}
}
