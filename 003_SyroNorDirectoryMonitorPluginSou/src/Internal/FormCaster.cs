/*
 * Converts an object to Form, yielding null instead of throwing on a mismatch.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using System.Windows.Forms;

    internal sealed class FormCaster
    {
        internal static Form AsForm(object value) =>
            value as Form;


    }
}
