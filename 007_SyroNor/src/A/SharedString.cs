namespace A
{

internal sealed class SharedString
{
/// <summary>
/// Static and writable, so every caller shares one value. It is null until assigned.
/// </summary>
internal static string Value;
}
}
