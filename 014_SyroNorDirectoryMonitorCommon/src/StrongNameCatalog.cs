using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SyroNor.DirectoryMonitor.Common
{
    /// <summary>
    /// Provides a catalog of the assemblies in the specified local directory 
    /// whose strong name public key is one of the trusted keys.
    /// </summary>
    public class StrongNameCatalog : ComposablePartCatalog
    {
        /// <summary>
        /// Holds one AssemblyCatalog per accepted file. Parts and GetExports delegate to it.
        /// </summary>
        private AggregateCatalog _catalog = new AggregateCatalog();

        /// <summary>
        /// Initializes a new instance of the <see cref="StrongNameCatalog"/> class based upon strong-named portable
        /// execution (PE) files in a specified directory and matching a search pattern.
        /// </summary>
        /// <param name="path">The path. Only files under this path can be added to the catalog.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="trustedKeys">An array of arrays, each representing a trusted public key of a strong name signature.</param>
        public StrongNameCatalog(string path, string searchPattern, params byte[][] trustedKeys)
        {
            if (string.IsNullOrEmpty(searchPattern))
            {
                // An empty or null pattern falls back to every DLL in the directory.
                searchPattern = "*.dll";
            }

            // Only the top directory is searched, not subdirectories.
            foreach (var eachFile in Directory.EnumerateFiles(path, searchPattern))
            {
                AssemblyName assemblyName = null;
                try
                {
                    // GetAssemblyName reads the manifest without loading the file into the domain,
                    // so untrusted files are never loaded.
                    assemblyName = AssemblyName.GetAssemblyName(eachFile);
                }
                catch (ArgumentException)
                {
                }
                catch (BadImageFormatException)
                {
                }
                catch (PathTooLongException)
                {
                }

                // Files that are not assemblies or whose path is too long are skipped silently.
                if (assemblyName != null)
                {
                    // A null trustedKeys array admits nothing.
                    if (assemblyName.GetPublicKey() != null &&
                        trustedKeys != null)
                    {
                        var isTrustedKey = false;
                        foreach (var eachTrustedKey in trustedKeys)
                        {
                            // Keys are compared byte by byte. A null entry in trustedKeys makes
                            // SequenceEqual throw.
                            if (assemblyName.GetPublicKey().SequenceEqual(eachTrustedKey))
                            {
                                isTrustedKey = true;
                                break;
                            }
                        }

                        if (isTrustedKey)
                        {
                            // AssemblyCatalog loads the file, which happens only after its key
                            // matched.
                            _catalog.Catalogs.Add(new AssemblyCatalog(eachFile));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the part definitions that are contained in the catalog.
        /// </summary>
        /// <returns>
        /// The <see cref="T:System.Linq.IQueryable`1"/> of <see cref="T:System.ComponentModel.Composition.Primitives.ComposablePartDefinition"/> contained in the <see cref="T:System.ComponentModel.Composition.Hosting.ComposablePartCatalog"/>.
        /// </returns>
        public override IQueryable<ComposablePartDefinition> Parts
        {
            get { return _catalog.Parts; }
        }

        /// <summary>
        /// Returns the exports that match the conditions expressed by the import definition.
        /// </summary>
        /// <param name="definition">Conditions a <see cref="T:System.ComponentModel.Composition.Primitives.ComposablePart"/> must match.</param>
        /// <returns>
        /// A collection of <see cref="T:System.Tuple`2"/> containing a <see cref="T:System.ComponentModel.Composition.Primitives.ExportDefinition"/>  objects and their associated <see cref="T:System.ComponentModel.Composition.Primitives.ComposablePartDefinition"/> for objects that match the conditions defined by <paramref name="definition"/>.
        /// </returns>
        public override IEnumerable<Tuple<ComposablePartDefinition, ExportDefinition>> GetExports(
            ImportDefinition definition)
        {
            return _catalog.GetExports(definition);
        }
    }
}
