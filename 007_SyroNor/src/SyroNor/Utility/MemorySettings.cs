using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Windows.Forms;
using SyroNor.Core.Logging;

namespace SyroNor.Utility
{
	/// <summary>
	/// Static holder that hooks assembly resolution for the AppDomain and keeps one assembly
	/// returned by EditorService. Touching any static member runs the constructor and installs the
	/// hooks.
	/// </summary>
	internal class MemorySettings
	{
        private static readonly Assembly initialized;


        /// <summary>
        /// Runs once per AppDomain. Both handlers are attached before the embedded assembly is
        /// loaded, so any resolve request raised during that load can already be answered.
        /// </summary>
        static MemorySettings()
        {
            // Subscribed first, so a request for a name the already-loaded assembly covers is
            // answered without reading the resource stream again.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveLoadedAssembly);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveEmbeddedAssembly);
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            string currentVersion = GetVersion(thisAssembly);
			// The result may be null. ResolveLoadedAssembly then returns null, and only the
			// embedded-resource handler can answer.
			initialized = EditorService.GenerateCondition(currentVersion);
        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MemorySettings"/> class.
        /// </summary>
        public MemorySettings()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Just makes sure the static constructor gets called.
        /// </summary>
        internal static void GenerateCondition()
        {
            // don't need to do anything.
        }


        /// <summary>
        /// Resolves the embedded assembly.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ResolveEventArgs"/> instance containing the event data.</param>
        /// <returns></returns>
		 private static Assembly ResolveEmbeddedAssembly(Object sender, ResolveEventArgs args)
        {
            // The version string is used both to match the request and as the manifest resource
            // name, so both must use the same GetVersion format.
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            string currentVersion = GetVersion(thisAssembly);

            if (AssemblyContext.GenerateCondition(AssemblyToken.GenerateCondition(args), currentVersion))
            {
                // Returns null if no resource has that exact name. The stream is passed on without
                // any null check here.
                Stream stream = thisAssembly.GetManifestResourceStream(currentVersion);
                // The same 97L argument is used in WindowSettings to read its resource, so both
                // resources go through the same transform.
                byte[] data = CommandConverter.GenerateCondition(97L, stream);
                // Loading from a byte array gives the assembly no file location. Each matching
                // request loads a new copy unless the first handler catches it.
                return AppDomain.CurrentDomain.Load(data);
            }

            // Returning null lets other handlers or normal probing try to resolve the name.
            return null;
        }

        /// <summary>
        /// Resolves an assembly that has already been loaded from the embedded resources.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ResolveEventArgs"/> instance containing the event data.</param>
        /// <returns></returns>
		 private static Assembly ResolveLoadedAssembly(Object sender, ResolveEventArgs args)
        {
            // Compares every name from PartitionToken against the requested name, and returns the
            // loaded assembly on the first match.
            if (initialized != null)
            {
                string[] names = PartitionToken.GenerateCondition(initialized);
                for (int index = 0; index < EditorHelper.GenerateCondition(names); index++)
                {
                    string name = names[index];
                    if (ControlStream.GenerateCondition(name, AssemblyToken.GenerateCondition(args)))
                    {
                        return initialized;
                    }
                }

                return null;
            }

            // Reached only when no assembly was loaded, so this always returns null.
            return initialized;
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns></returns>
		private static string GetVersion(Assembly assembly)
        {
            // need to get a bit nasty and actually parse the values out.
            string assemblyVersion = TemplateList.GenerateCondition(assembly);
            // A full assembly name has the form "Name, Version=..., Culture=...". Cutting at the
            // first comma keeps only the simple name, for example "Foo, Version=1.0" becomes
            // "Foo". When there is no comma the whole string is kept.
            int version = GroupInfo.GenerateCondition(assemblyVersion, ',');
            if (version >= 0)
            {
                assemblyVersion = GroupResolver.GenerateCondition(assemblyVersion, 0, version);
            }

            // Passes the trimmed name and '&' to EmulatorSerializer. The result is the resource
            // name and match key used above, so changing the separator breaks both.
            return EmulatorSerializer.GenerateCondition(assemblyVersion, (object)'&');
        }

        #endregion Methods
	}
}
