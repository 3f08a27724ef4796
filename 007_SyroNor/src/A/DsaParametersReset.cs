using System.Security.Cryptography;

namespace A
{

internal sealed class DsaParametersReset
{
/// <summary>
/// Replaces every field with its default value, so all parameter arrays become null.
/// </summary>
internal static void Reset(ref DSAParameters parameters)
{
parameters = default(DSAParameters);
}
}
}
