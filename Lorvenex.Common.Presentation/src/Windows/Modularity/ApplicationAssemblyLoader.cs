using Lorvenex;
using Lorvenex.Logging;
using Lorvenex.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Runtime.Versioning;
using System.Windows;
using This;
using This.ServiceLocation;

namespace Lorvenex.Windows.Modularity
{
    using global::Ninject;
    using Microsoft.Extensions.Logging;
    using System.IO;

    /// <summary>
    /// Loads a set of assemblies defined by <see cref="AssemblyCatalog"/> instances.
    /// </summary>
    public class ApplicationAssemblyLoader
    {
        private ILogger logger;
        private bool checkOwnAssemblies;

        private List<AssemblyCatalog> Catalogs { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationAssemblyLoader"/> class.
        /// </summary>
        public ApplicationAssemblyLoader()
        {
            logger = LoggerManager.CreateLogger(this.GetType());
            Catalogs = new List<AssemblyCatalog>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationAssemblyLoader"/> class.
        /// </summary>
        /// <param name="catalogs">A bunch of <see cref="AssemblyCatalog"/>s.</param>
        public ApplicationAssemblyLoader(params AssemblyCatalog[] catalogs)
            : this()
        {
            if (catalogs != null)
            {
                Catalogs.AddRange(catalogs);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationAssemblyLoader"/> class.
        /// </summary>
        /// <param name="catalogs">A bunch of <see cref="AssemblyCatalog"/>s.</param>
        /// <param name="checkOwnAssemblies">if set to <c>true</c> [check own assemblies].</param>
        public ApplicationAssemblyLoader(bool checkOwnAssemblies, params AssemblyCatalog[] catalogs)
            : this(catalogs)
        {
            this.checkOwnAssemblies = checkOwnAssemblies;
        }

        /// <summary>
        /// Loads all Assemblies.
        /// </summary>
        /// <returns>This instance.</returns>
        public ApplicationAssemblyLoader Load()
        {
            try
            {
                // Dynamic assemblies have no file location, so they are left out before paths are
                // compared.
                var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic) 
                   .ToList();
                var loadedPaths = loadedAssemblies.Select(a => a.Location).ToArray();

                // Paths already loaded in the process are skipped, compared without regard to
                // case; duplicates across catalogs are removed first, but that removal is
                // case-sensitive.
                var referencedPaths = Catalogs.SelectMany(c => c.GetAssemblyPaths()).Distinct().Where(r => !loadedPaths.Contains(r, StringComparer.InvariantCultureIgnoreCase));

                // The query is materialized before the loop so loading assemblies does not change
                // the sequence being enumerated.
                foreach (var path in referencedPaths.ToList())
                {
                    this.Load(path);
                }

                return this;
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "loading application assemblies failed");
                throw;
            }
        }

        /// <summary>
		/// Loads modules.
		/// </summary>
		/// <typeparam name="T">The type implementing <see cref="IApplicationModule"/> to load.</typeparam>
		/// <param name="kernel">The kernel to intialize.</param>
		/// <returns>This instance.</returns>
		public ApplicationAssemblyLoader LoadModules<T>(StandardKernel kernel)
        {
            // The module type is used as both the binding target and the bound service.
            return this.LoadModules<T, T>(kernel);
        }


        /// <summary>
        /// Loads modules.
        /// </summary>
        /// <typeparam name="TImplementation">The type extending <see cref="IApplicationModule"/> to load.</typeparam>
        /// <typeparam name="TInterface"></typeparam>
        /// <param name="kernel">The kernel to intialize.</param>
        /// <returns>This instance.</returns>
        public ApplicationAssemblyLoader LoadModules<TImplementation, TInterface>(StandardKernel kernel)
        {
            try
            {
                var assemblies = AssemblyUtils.GetAssemblies();

                // Every exported non-abstract class assignable to TImplementation is bound.
                var modules = AssemblyUtils.GetExportedTypes(assemblies).Where(t => t.IsClass && !t.IsAbstract && typeof(TImplementation).IsAssignableFrom(t));


                foreach (var module in modules)
                {
                    logger.LogInformation(string.Format("loading module '{0}'", module));


                    // Each module is bound as a singleton under TInterface, so several modules
                    // share one service type and are resolved as a set.
                    kernel.Bind<TInterface>().To(module).InSingletonScope();
                }
            }
            catch (Exception ex)
            {
                this.logger.LogError(ex, "loading modules failed");
            }
            return this;
        }

        /// <summary>
        /// Loads an assembly.
        /// </summary>
        /// <param name="path"><inheritdoc cref="AssemblyCatalog.GetAssemblyPaths"/></param>
        private void Load(string path)
        {

            try
            {
                this.logger.LogInformation(string.Format("loading application assembly '{0}'", path));

                // A missing file is logged as a warning and skipped, not treated as an error.
                if (!File.Exists(path))
                {
                    logger.LogWarning(string.Format("application assembly '{0}' not found", path));
                    return;
                }

                var assembly = AssemblyLoadContext.Default.LoadFromAssemblyPath(path);

                if (assembly == null)
                    return;

                // The security check runs only after the assembly is already loaded into the
                // default context.
                if (checkOwnAssemblies)
                {
                    if (!ExecutionSecurity.TryCheckAssembly(assembly))
                    {

                        // A failed check shows a blocking message and ends the process with exit
                        // code -10; nothing after this runs.
                        MessageBox.Show("Forbidden assembly found:" +
                            "\n\n" + path +
                            "\n\n" + "Please contact the system administrator." +
                            "\n\n" + "The application will be closed.",
                            MainApplication.AppTitle ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Stop);

                        Environment.Exit(-10);
                    }
                }
            }
            catch (BadImageFormatException)
            {

            }
            catch (Exception ex)
            {
                this.logger.LogError(ex, "loading application assembly '{0}' failed", path);
            }
        }
    }
}
