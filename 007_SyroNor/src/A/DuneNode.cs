namespace A
{

internal sealed class DuneNode
{
/// <summary>
/// Nothing sets this field, so Instance always holds null.
/// </summary>
protected internal static readonly DuneNode Instance;
}
}
