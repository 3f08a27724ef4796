namespace A
{

internal sealed class LindenToken
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
internal static readonly LindenToken Instance;
}
}
