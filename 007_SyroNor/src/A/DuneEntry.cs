namespace A
{

internal sealed class DuneEntry
{
/// <summary>
/// No initializer is given, so Instance stays null.
/// </summary>
internal static readonly DuneEntry Instance;
}
}
