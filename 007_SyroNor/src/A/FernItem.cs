namespace A
{

internal sealed class FernItem
{
/// <summary>
/// No static constructor assigns Instance, so it is null.
/// </summary>
internal static readonly FernItem Instance;
}
}
