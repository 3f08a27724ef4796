using System.Security.Cryptography;

namespace A
{

/// <summary>
/// Adds the public exponent and the certainty. Neither is checked, so null or zero passes through
/// unchanged.
/// </summary>
internal class RsaKeyGenerationParameters : KeyGenerationParameters
{
private readonly JMS publicExponent;
private readonly int certainty;
internal RsaKeyGenerationParameters(JMS publicExponent, RNGCryptoServiceProvider random, int strength, int certainty)
: base(random, strength)
{
this.publicExponent = publicExponent;
this.certainty = certainty;
}
internal JMS PublicExponent
{
get { return publicExponent; }
}
internal int Certainty
{
get { return certainty; }
}
}
}
