namespace A
{

/// <summary>
/// Init must run before GenerateKeyPair. Otherwise parameters is null and the first read of
/// Strength throws.
/// </summary>
internal class RsaKeyPairGenerator
{
/// <summary>
/// This is the certainty used only when Init gets plain KeyGenerationParameters without RSA
/// settings.
/// </summary>
private const int DefaultCertainty = 12;
private RsaKeyGenerationParameters parameters;
private static readonly JMS DefaultPublicExponent = JMS.R(65537);
public RsaKeyPairGenerator()
{
}
/// <summary>
/// A null argument is not an RsaKeyGenerationParameters, so it reaches the else branch and throws
/// NullReferenceException.
/// </summary>
internal void Init(KeyGenerationParameters generationParameters)
{
if (generationParameters is RsaKeyGenerationParameters)
{
parameters = (RsaKeyGenerationParameters)generationParameters;
}
else
{
// Keeps the caller's random source and strength, but fills in the exponent and certainty defaults.
parameters = new RsaKeyGenerationParameters(DefaultPublicExponent, generationParameters.Random, generationParameters.Strength, DefaultCertainty);
}
}
internal AsymmetricKeyPair GenerateKeyPair()
{
JMS p;
JMS q;
JMS n;
JMS d;
JMS e;
JMS pSub1;
JMS qSub1;
JMS temp;
// Splits the strength so that p gets the extra bit when it is odd. For example, 2048 gives 1024
// and 1024, and 1025 gives 513 and 512.
int pBitLength = (parameters.Strength + 1) / 2;
int qBitLength = parameters.Strength - pBitLength;
e = parameters.PublicExponent;
// This loop has no bound and ends only through the break. It repeats until a candidate passes all
// three checks.
while (true)
{
p = new JMS(pBitLength, 1, parameters.Random);
if (!p.A(e).Equals(JMS.m))
{
if (p.W(parameters.Certainty))
{
if (e.V(p.C(JMS.m)).Equals(JMS.m))
{
break;
}
}
}
}
while (true)
{
q = new JMS(qBitLength, 1, parameters.Random);
// Rejects a q that equals p before the other checks run.
if (!q.Equals(p))
{
if (!q.A(e).Equals(JMS.m))
{
if (q.W(parameters.Certainty))
{
if (e.V(q.C(JMS.m)).Equals(JMS.m))
{
n = p.B(q);
// The pair is accepted only when n.R matches the requested strength exactly. Otherwise the loop
// draws a new q.
if (n.R == parameters.Strength)
{
break;
}
p = p.Y(q);
}
}
}
}
}
// Orders the pair so that p.aep(q) is not negative when the values below are derived.
if (p.aep(q) < 0)
{
temp = p;
p = q;
q = temp;
}
pSub1 = p.C(JMS.m);
qSub1 = q.C(JMS.m);
temp = pSub1.B(qSub1);
d = e.O(temp);
JMS dP = d.Z(pSub1);
JMS dQ = d.Z(qSub1);
// This needs the final order of p and q, so the swap must come first.
JMS qInv = q.O(p);
// The public key is built with isPrivate false. WFS must report IsPrivate true, or
// AsymmetricKeyPair throws.
return new AsymmetricKeyPair(new RsaPublicKey(false, n, e), new WFS(n, e, d, p, q, dP, dQ, qInv));
}
}
}
