namespace A
{

internal sealed class SlateItem
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
internal static readonly SlateItem Instance;
}
}
