/*
 * Loads a second assembly from an embedded resource and registers two ResolveEventHandler
 * callbacks that answer runtime lookups from it. The static constructor registers both handlers
 * before it loads the embedded assembly, so a lookup that runs during that load can already reach
 * ResolveAssembly.
 */
namespace A
{
	using System;
	using System.IO;
	using System.Reflection;
	internal class DZY
	{
        private static readonly Assembly embeddedAssembly;
        /// <summary>
        /// The resource name is derived the same way here and in ResolveAssembly, so both refer to
        /// the same resource.
        /// </summary>
        static DZY()
        {
            HQT.Y(IQT.Y(), new ResolveEventHandler(ResolveResource));
            XQT.Y(IQT.Y(), new ResolveEventHandler(ResolveAssembly));
            Assembly current = XFY.Y();
            string resourceName = GetResourceName(current);
            DZY.embeddedAssembly = TQT.Y(resourceName);
        }
        /// <summary>
        /// Empty on purpose: calling it forces the static constructor to run, which registers the
        /// handlers.
        /// </summary>
        internal static void Y()
        {
        }
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            Assembly current = XFY.Y();
            string resourceName = GetResourceName(current);
            // Only a request whose name matches the derived resource name per ZQT.Y is answered;
            // any other request returns null so that other resolvers can run.
            if (ZQT.Y(CQT.Y(args), resourceName))
            {
                Stream stream = PQT.Y(current, resourceName);
                byte[] data = EZY.Y(97L, stream);
                return MQT.Y(data);
            }
            return null;
        }
        private static string GetResourceName(Assembly assembly)
        {
            string name = WUY.Y(assembly);
            // Cuts the assembly name at its first comma, so that only the text before the comma
            // feeds the AQT.Y call.
            int separator = AUY.Y(name, ',');
            if (separator >= 0)
            {
                name = CUY.Y(name, 0, separator);
            }
            return AQT.Y(name, '&');
        }
        private static Assembly ResolveResource(object sender, ResolveEventArgs args)
        {
            // When the embedded assembly failed to load, this branch is skipped and the null field
            // itself is returned.
            if (DZY.embeddedAssembly != null)
            {
                string[] resourceNames = WQT.Y(DZY.embeddedAssembly);

                for (int index = 0; index < TYT.Y(resourceNames); index++)
                {
                    string name = resourceNames[index];
                    if (JAY.Y(name, CQT.Y(args)))
                    {
                        Assembly found = DZY.embeddedAssembly;
                        return found;
                    }
                }
                return null;
            }
            return DZY.embeddedAssembly;
        }
    }
}
