namespace SyroNor.DirectoryMonitor.Plugin.ExecuteApplications
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Reader of an embedded, encoded resource. No decoder is part of this build: nothing is read.
    /// </summary>
    internal sealed class FunctionService
    {
        internal static byte[] FindConfig(long key, Stream stream)
        {
            return null;
        }
    }

    /// <summary>
    /// Null values the callers compare with or start from.
    /// </summary>
    internal sealed class ViewTree
    {
        internal static readonly Type names;
    }

    internal sealed class ContextTable
    {
        internal static readonly Exception names;
    }

    internal sealed class StoreSerializer
    {
        internal static readonly object names;
    }

    internal sealed partial class AssistantManager
    {
        /// <summary>
        /// The path taken when the COM path is not: the flat mscoree export. Where mscoree is not
        /// there (Mono on Linux) the check reports a failure like any other.
        /// </summary>
        private static void FindConfig(string publicKeyToken)
        {
            var wasVerified = false;
            var verified = false;
            var reason = string.Empty;
            try
            {
                verified = FindConfig(Assembly.GetExecutingAssembly().Location, true, ref wasVerified);
            }
            catch (Exception ex)
            {
                reason = ex.Message;
            }

            if (!verified)
            {
                throw new Exception(ProxyHelpers.ThreeStringConcat.Join("Strong name validation for the assembly '",
                    Assembly.GetExecutingAssembly().GetName().Name, "'  failed. Assembly not strong-named or is tampered. ") + reason);
            }
        }
    }
}
