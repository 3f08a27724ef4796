/*
 * Declares four sealed classes that each expose a static readonly field of their own type and one
 * class with a static byte array; no field has an initializer, so each starts null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class FirstInstanceHolder
    {
        internal static readonly FirstInstanceHolder Instance;
    }

    internal sealed class SecondInstanceHolder
    {
        internal static readonly SecondInstanceHolder Instance;
    }

    internal sealed class ByteDataHolder
    {
        /// <summary>
        /// This field is not readonly, so any code in the assembly can replace the array.
        /// </summary>
        internal static byte[] Data;
    }

    internal sealed class ThirdInstanceHolder
    {
        protected internal static readonly ThirdInstanceHolder Instance;
    }

    internal sealed class FourthInstanceHolder
    {
        internal static readonly FourthInstanceHolder Instance;
    }
}
