using Lorvenex;
using Lorvenex.Logging;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using This;
using This.Internal;
using This.Modularity;
using This.ServiceLocation;
namespace Lorvenex.Windows.Modularity
{
    using global::Ninject;
    using global::Ninject.Parameters;
    using This;

    /// <summary>
    /// A logical group of plugins.
    /// </summary>
    public class ApplicationModule
    {
        protected ILogger Logger { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationModule"/> class.
        /// </summary>
        public ApplicationModule()
        {
            this.Logger = LoggerManager.CreateLogger(this.GetType());
        }

        /// <summary>
        /// Gets the plugins.
        /// </summary>
        /// <param name="usecase">The use case to get the plugins for.</param>
        public IEnumerable<Plugin> GetPlugins(UseCase usecase)
        {
            // A null use case throws before any subclass hook runs.
            Guard.ThrowArgumentNullException(usecase);

            // The base implementation yields nothing, so a module contributes plugins only by
            // overriding OnGetPlugins.
            return this.OnGetPlugins(usecase);
        }
        
        /// <summary>
        /// Initializes an application module.
        /// </summary>
        /// <param name="kernel">The <see cref="StandardKernel"/> to use.</param>
        public void Init(StandardKernel kernel)
        {
            this.Logger.LogDebug("Init '{0}'", this);
            // The parameterless hook always runs before the kernel overload.
            this.OnInit();
            this.OnInit(kernel);
        }

        /// <summary>
        /// Initializes the module after it's plugins are bound.
        /// </summary>
        /// <param name="kernel">The kernel.</param>
        public void InitAfter(StandardKernel kernel)
        {
            this.Logger.LogDebug("InitAfter '{0}'", this);
            // Same order as Init: parameterless hook first, then the kernel overload.
            this.OnInitAfter();
            this.OnInitAfter(kernel);
        }

        /// <summary>
        /// Shutdows application module.
        /// </summary>
        public void Shutdown()
        {
            this.Logger.LogDebug("Shutdown '{0}'", this);
            this.OnShutdown();
        }       

        /// <summary>
        /// Called when kernel is loaded.
        /// </summary>
        /// <param name="kernel">The kernel.</param>
        protected virtual void OnInit(StandardKernel kernel)
        {

        }

        /// <summary>
        /// Called when application is initialized.
        /// </summary>
        protected virtual void OnInit()
        {

        }

        /// <summary>
        /// Called when application is loaded.
        /// </summary>
        /// <param name="kernel">The kernel.</param>
        protected virtual void OnInitAfter(StandardKernel kernel)
        {

        }

        /// <summary>
        /// Called when application is loaded.
        /// </summary>
        protected virtual void OnInitAfter()
        {

        }

        /// <summary>
        /// Called when application is shutting down.
        /// </summary>
        protected virtual void OnShutdown()
        {

        }

        public virtual IEnumerable<Plugin> OnGetPlugins(UseCase usecase)
        {
            yield break;
        }
    }
}
