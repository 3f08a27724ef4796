/*
 * Void event-handler delegate that takes a sender object and an STS argument.
 */
namespace SyroNor.Utility.Internal
{
    internal delegate void MessageEventHandler(object sender, STS e);
}
