namespace A
{

internal sealed class DuneCell
{
/// <summary>
/// Instance is readonly and never assigned, so reads return null.
/// </summary>
internal static readonly DuneCell Instance;
}
}
