namespace A
{

/// <summary>
/// Holds one public and one private key. The constructor checks which is which, so a pair built
/// here never has the two swapped.
/// </summary>
internal class AsymmetricKeyPair
{
private readonly AsymmetricKey publicKey;
private readonly AsymmetricKey privateKey;
internal AsymmetricKeyPair(AsymmetricKey publicKey, AsymmetricKey privateKey)
{
// A null publicKey or privateKey throws NullReferenceException when IsPrivate is read, not
// ArgumentException.
if (publicKey.IsPrivate)
{
throw new System.ArgumentException(YPS.W(17166), YPS.W(17209));
}
// The public key is checked first. If both keys are wrong, only the public-key error is reported.
if (!privateKey.IsPrivate)
{
throw new System.ArgumentException(YPS.W(17240), YPS.W(17285));
}
this.publicKey = publicKey;
this.privateKey = privateKey;
}
internal AsymmetricKey Public
{
get { return publicKey; }
}
internal AsymmetricKey Private
{
get { return privateKey; }
}
}
}
