using System.Collections.Generic;

namespace Lorvenex.Windows.Modularity
{
    /// <summary>
    /// Catalog all about assemblies.
    /// </summary>
    public abstract class AssemblyCatalog
    {
        /// <summary>
        /// Gets the assembly paths.
        /// </summary>
        /// <returns>A list of paths to assemblies.</returns>
        public abstract IEnumerable<string> GetAssemblyPaths();
    }
}
