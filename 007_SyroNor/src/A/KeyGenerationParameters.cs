using System.Security.Cryptography;

namespace A
{

/// <summary>
/// Holds the random source and the key strength. Both are checked once here and cannot be changed
/// afterwards.
/// </summary>
internal class KeyGenerationParameters
{
private RNGCryptoServiceProvider random;
private int strength;
internal KeyGenerationParameters(RNGCryptoServiceProvider random, int strength)
{
// A null random source throws immediately, before the strength is checked.
if (random == null)
{
throw new System.ArgumentNullException(YPS.W(17318));
}
// Zero or negative strength throws. Any positive value is accepted here, with no upper limit.
if (strength < 1)
{
throw new System.ArgumentException(YPS.W(17331), YPS.W(17398));
}
this.random = random;
this.strength = strength;
}
internal RNGCryptoServiceProvider Random
{
get { return random; }
}
internal int Strength
{
get { return strength; }
}
}
}
