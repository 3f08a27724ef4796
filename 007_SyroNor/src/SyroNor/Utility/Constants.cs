using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SyroNor.Utility
{
    /// <summary>
    /// Shared constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The public key that the product's own plugins are trusted by (MonitorManager composes only
        /// plugins signed with it unless the licence allows others). The product's key is not
        /// available here; this value is this build's own and no assembly built here is signed
        /// with it, so an unsigned start program loads every plugin.
        /// </summary>
        public static readonly IEnumerable<byte> SyroNorKeyToken = new ReadOnlyCollection<byte>(new byte[]
        {
            0x00, 0x24, 0x00, 0x00, 0x53, 0x79, 0x72, 0x6F, 0x4E, 0x6F, 0x72, 0x00, 0x00, 0x00, 0x00, 0x01
        });
    }
}
