namespace A
{

/// <summary>
/// Marks a key as public or private. The flag is set once and cannot change afterwards.
/// </summary>
internal class AsymmetricKey : ZVS
{
private readonly bool isPrivate;
internal AsymmetricKey(bool isPrivate)
{
// AsymmetricKeyPair reads this flag to reject pairs that are given in the wrong order.
this.isPrivate = isPrivate;
}
internal bool IsPrivate
{
get { return isPrivate; }
}
}
}
