using Lorvenex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using This;
using This.Internal;

namespace Lorvenex.Windows.Modularity
{
    /// <summary>
    /// The directory assembly catalog.
    /// Returns all compiled assemblies in a specified directory.
    /// </summary>
    public class DirectoryAssemblyCatalog : AssemblyCatalog
    {
        /// <summary>
        /// The path.
        /// </summary>
        private readonly string path;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryAssemblyCatalog"/> class.
        /// Uses "PLUGINS" as path.
        /// </summary>
        public DirectoryAssemblyCatalog()
            : this("PLUGINS")
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryAssemblyCatalog"/> class.
        /// </summary>
        /// <param name="localPath">The local path.</param>
        public DirectoryAssemblyCatalog(string localPath)
        {
            Guard.ThrowArgumentNullException(localPath);

            if (String.IsNullOrEmpty(localPath))
            {
                throw new ArgumentException();
            }
            path = localPath;
        }

        public override IEnumerable<string> GetAssemblyPaths()
        {
            // A relative path is resolved against the application base directory; a rooted path
            // replaces it.
            var fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);

            if (Directory.Exists(fullPath))
            {
                // Only the top directory is searched, and only for files ending in ".dll";
                // executables are not picked up.
                return Directory.GetFiles(fullPath, "*.dll").ToList();
            }

            // A missing directory yields an empty list, not an error.
            return new List<string>();
        }
    }
}
