/*
 * Declares a sealed class holding one static, assignable field of type System.Type.
 */
namespace SyroNor.Core.Monitoring
{
    using System;

    internal sealed class XmlFileProvider
    {

        #region Internal Fields

        internal static System.Type idDisposed;

        #endregion

    }
}
