namespace A
{

internal sealed class WillowCell
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
internal static readonly WillowCell Instance;
}
}
