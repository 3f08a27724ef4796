// Stand-in for the outside licensing library: which activation service a request goes to.
namespace Licensing
{
    public enum StageKind
    {
        Release,
        Staging
    }
}
