namespace A
{

internal sealed class IrisItem
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
internal static readonly IrisItem Instance;
}
}
