namespace SyroNor.DirectoryMonitor.Plugin.ExecuteApplications
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Loads the plugin assembly embedded as a resource.
    /// </summary>
    internal sealed class DockingPaneEditor
    {
        #region Static Fields

        /// <summary>
        /// Stays null if the static constructor fails to load the assembly; OnResourceResolve then
        /// returns null for every request.
        /// </summary>
        private static readonly Assembly pluginAssembly;

        #endregion Static Fields

        #region Constructors

        /// <summary>
        /// Initializes static members of the <see
        /// cref="DockingPaneEditor"/> class.
        /// </summary>
        static DockingPaneEditor()
        {
            // Both handlers are attached before Assembly.Load below, so the load of the embedded
            // assembly can already be served by OnAssemblyResolve.
            AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;

            var current = Assembly.GetExecutingAssembly();
            var name = GetResourceName(current);
            // Loading by name fails unless OnAssemblyResolve answers it, because the assembly
            // exists only as a resource of this one.
            DockingPaneEditor.pluginAssembly = Assembly.Load(name);
        }

        #endregion Constructors

        #region Internal methods

        /// <summary>
        /// Triggers the static initialization.
        /// </summary>
        internal static void FindConfig()
        {
        }

        #endregion Internal methods

        #region Private methods

        /// <summary>
        /// Event handler to look up the embedded assembly.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="args">The event data.</param>
        /// <returns>The <see cref="Assembly"/>.</returns>
        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // The resource name is rebuilt on each call rather than cached, so the handler does
            // not depend on the static constructor having finished.
            var current = Assembly.GetExecutingAssembly();
            var name = GetResourceName(current);

            // The match is a prefix test, so a request with version, culture and key token after
            // the simple name still matches.
            if (args.Name.StartsWith(name))
            {
                var stream = current.GetManifestResourceStream(name);
                // The stream is not disposed here, and the bytes are loaded as-is with no further
                // check.
                var bytes = FunctionService.FindConfig(97, stream);
                return Assembly.Load(bytes);
            }

            // Returning null lets other AssemblyResolve handlers or the default binder try the
            // request.
            return null;
        }

        /// <summary>
        /// Finds the resource name of the embedded plugin assembly.
        /// </summary>
        /// <param name="assembly">The assembly holding the resource.</param>
        /// <returns>The plugin name.</returns>
        private static string GetResourceName(Assembly assembly)
        {
            var @string = assembly.FullName;
            // The full name has the form "Name, Version=..., Culture=..., PublicKeyToken=...", so
            // the text before the first comma is the simple name.
            var index = @string.IndexOf(',');
            if (index >= 0)
            {
                @string = @string.Substring(0, index);
            }

            return ProxyHelpers.ObjectConcat.Join(@string, '&');
        }

        /// <summary>
        /// Event handler to look up the plugin assembly.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="args">The event data.</param>
        /// <returns>The <see cref="Assembly"/>.</returns>
        private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            // Only the loaded plugin assembly can answer; every name is compared with the
            // requested resource.
            if (DockingPaneEditor.pluginAssembly != null)
            {
                var resourceNames = DockingPaneEditor.pluginAssembly.GetManifestResourceNames();
                for (var i = 0; i < (int)ProxyHelpers.StringArrayLength.Get(resourceNames); i++)
                {
                    var name = resourceNames[i];
                    if (ProxyHelpers.StringEquality.AreEqual(name, args.Name))
                    {
                        return DockingPaneEditor.pluginAssembly;
                    }
                }

                return null;
            }

            // Reached only when the plugin assembly is null, so this returns null.
            return DockingPaneEditor.pluginAssembly;
        }

        #endregion Private methods
    }
}
