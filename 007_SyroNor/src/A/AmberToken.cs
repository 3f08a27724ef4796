namespace A
{

internal sealed class AmberToken
{
/// <summary>
/// Instance is never assigned anywhere in this class, so it stays null.
/// </summary>
internal static readonly AmberToken Instance;
}
}
