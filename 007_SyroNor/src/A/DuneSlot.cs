namespace A
{

internal sealed class DuneSlot
{
/// <summary>
/// No initializer or static constructor is present, so Instance is null.
/// </summary>
internal static readonly DuneSlot Instance;
}
}
