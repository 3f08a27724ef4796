namespace A
{

internal sealed class KestrelItem
{
/// <summary>
/// No initializer is given, so Instance holds null.
/// </summary>
protected internal static readonly KestrelItem Instance;
}
}
