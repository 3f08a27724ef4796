namespace A
{

internal sealed class UmberToken
{
/// <summary>
/// No initializer is given, so Instance holds null.
/// </summary>
internal static readonly UmberToken Instance;
}
}
