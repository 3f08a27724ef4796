/*
 * Void handler delegate that takes a sender object and an AYS argument.
 */
namespace SyroNor.Utility.Internal
{
    internal delegate void ItemEventHandler(object sender, AYS e);
}
