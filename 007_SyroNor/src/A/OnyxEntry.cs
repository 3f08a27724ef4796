namespace A
{

internal sealed class OnyxEntry
{
/// <summary>
/// No static constructor sets Instance, so it always reads null.
/// </summary>
protected internal static readonly OnyxEntry Instance;
}
}
