/*
 * Kinds of message a plugin passes to the host's ShowMessage, such as errors or questions.
 */
namespace SyroNor.Core.Plugin.Host
{
    public enum HostMessageType
    {
        Error,
        Info,
        Warning,
        Question
    }
}
