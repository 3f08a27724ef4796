namespace A
{

internal sealed class IrisNode
{
/// <summary>
/// Nothing sets this field, so every read returns null.
/// </summary>
internal static readonly IrisNode Instance;
}
}
