using System;
using System.Windows.Forms;
using System.Runtime;

namespace SyroNor.Core.Plugin
{
    /// <summary>
    /// Contains information for sending a message to the host.
    /// </summary>
    [Serializable]
    public enum HostMessageType
    {
        /// <summary>
        /// Send an error message.
        /// </summary>
        Error,
        /// <summary>
        /// Send an informational message.
        /// </summary>
        Info,
        /// <summary>
        /// Send a warning message.
        /// </summary>
        Warning,
        /// <summary>
        /// Pose a question.
        /// </summary>
        Question,
        /// <summary>
        /// Send security warning message.
        /// </summary>
        Shield,
        /// <summary>
        /// The plugins' name for an informational message.
        /// </summary>
        Information = Info,
        /// <summary>
        /// The plugins' name for an error message.
        /// </summary>
        SystemError = Error
    }
}
