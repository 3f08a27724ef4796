namespace A
{

internal sealed class HarborEntry
{
/// <summary>
/// No static constructor exists, so Instance remains null.
/// </summary>
protected internal static readonly HarborEntry Instance;
}
}
