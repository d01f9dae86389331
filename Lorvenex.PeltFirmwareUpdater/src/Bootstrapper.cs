/*
 * Builds the dependency container, module set and use-case tree for the updater, and tears them
 * down on exit. OnInitContainer binds the instrument services as singletons and registers and
 * starts the PELT provider. It then loads modules from the configured and directory assembly
 * catalogs and initializes them. OnInitApplication builds a tree of Application, then Instrument,
 * then SingleInstrument, whose children come from module plugins sorted by order, and activates
 * the instrument path. OnShutdown shuts the modules down and then disposes the two providers.
 */
using Lorvenex.Instruments;
using Lorvenex.Instruments.Diagnostics;
using Lorvenex.Instruments.Diagnostics.Common;
using Lorvenex.Instruments.Diagnostics.Common.Services;
using Lorvenex.Instruments.Diagnostics.Model;
using Lorvenex.Instruments.Pelt.Provider;
using Lorvenex.PeltFirmwareUpdater.Plugins;
using Lorvenex.Windows;
using Lorvenex.Windows.Modularity;
using Microsoft.Extensions.Logging;
using Ninject;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Threading;
using This.Modularity;
using This.Regions;
using This.ServiceLocation;

namespace Lorvenex.PeltFirmwareUpdater {
    public class Bootstrapper : BootstrapperBase {

        protected override void OnInitApplication() {
            // Sets this thread to the invariant culture, so the user's regional settings don't
            // change how numbers and dates are formatted or parsed.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            UseCaseManager useCaseManager = ServiceLocator.Current.GetInstance<UseCaseManager>();
            RegionManager regionManager = ServiceLocator.Current.GetInstance<RegionManager>();

            // GetSingleInstrumentUseCase only finds plugins from ApplicationModules that are
            // already bound in the container.
            useCaseManager.UseCase = new UseCase(UseCaseKey.Application, new[] { new UseCase(UseCaseKey.Instrument, new[] { GetSingleInstrumentUseCase() }) });

            useCaseManager.RegisterTypes();

            // Starts on the instrument path for family 28 only, and doesn't start the local
            // provider; the CRLF pairs split the header over three lines.
            useCaseManager.GetUseCase(UseCaseKey.Instrument).ActivatePath(new SingleInstrumentHomeContext() {
                InstrumentFamilies = new List<int> { 28 },
                StartLocalProvider = false,
                Header = "PELT\r\nFirmware\r\nUpdater"
            });

            regionManager.RegisterTypes();
        }

        protected override void OnInitContainer(StandardKernel kernel) {
            // local provider services
            kernel.Bind<LocalInstrumentProvider>().ToSelf().InSingletonScope();

            // The updater's PELT_DEBUG_GAUGE setting (App.config) turns on the debug gauge of the
            // Pelt device service, which reads it from the environment when the provider runs.
            if (ConfigurationManager.AppSettings["PELT_DEBUG_GAUGE"] == "1")
                Environment.SetEnvironmentVariable("PELT_DEBUG_GAUGE", "1");

            // pelt provider services
            kernel.Bind<PeltInstrumentProvider>().ToSelf().InSingletonScope();
            // Resolved at once so the singleton can be registered with the instrument manager and
            // started before the remaining services are bound.
            PeltInstrumentProvider peltProvider = ServiceLocator.Current.GetInstance<PeltInstrumentProvider>();

            // instrument services
            kernel.Bind<InstrumentManager>().ToSelf().InSingletonScope();
            ServiceLocator.Current.GetInstance<InstrumentManager>().RegisterProvider(peltProvider);

            peltProvider.Run();

            kernel.Bind<InstrumentEventsService>().ToSelf().InSingletonScope();
            kernel.Bind<InstrumentFactory>().ToSelf().InSingletonScope();
            kernel.Bind<InstrumentService>().ToSelf().InSingletonScope();
            kernel.Bind<InstrumentEnableService>().ToSelf().InSingletonScope();

            new PeltFirmwareUpdaterPlugins();

            // Modules must be loaded first, because InitModules initializes whichever modules the
            // container then holds.
            LoadModules(kernel);

            InitModules(kernel);
        }

        protected override void OnShutdown() {
            ShutdownModules();

            ServiceLocator.Current.GetInstance<LocalInstrumentProvider>().Dispose();
            ServiceLocator.Current.GetInstance<PeltInstrumentProvider>().Dispose();
        }

        /// <summary>
        /// Gathers the plugins that every ApplicationModule offers for the shared SingleInstrument
        /// key and adds their use cases as children of the application's own SingleInstrument use
        /// case. Plugins are pooled across modules and sorted by Order. OrderBy is stable, so
        /// plugins with equal Order keep the module enumeration order. Example: module A offers
        /// order 2, and module B offers orders 1 and 2. B's order-1 plugin comes first, then A's,
        /// then B's order-2 plugin.
        /// </summary>
        private UseCase GetSingleInstrumentUseCase() {
            UseCase usecase = new UseCase(UseCaseKey.SingleInstrument);
            UseCase pluginUseCase = new UseCase(SharedUseCaseKeys.SingleInstrument);

            foreach (var entry in ServiceLocator.Current.GetAllInstances<ApplicationModule>()
                .SelectMany(p => p.GetPlugins(pluginUseCase).Select(i => new { Module = p, Plugin = i, i.Order }))
                .OrderBy(p => p.Order).ToList()) {
                Logger.LogInformation($"loading '{SharedUseCaseKeys.SingleInstrument}' usecase plugin '{entry.Plugin.UseCase.Key}' from module '{entry.Module.GetType()}' for '{usecase.Key}'");
                usecase.Add(entry.Plugin.UseCase);
            }

            return usecase;
        }

        /// <summary>
        /// Assemblies come from the app-settings catalog and a directory catalog; InstrumentModule
        /// types are loaded into the kernel before ApplicationModule types.
        /// </summary>
        private void LoadModules(StandardKernel kernel) {
            new ApplicationAssemblyLoader(new AppSettingsAssemblyCatalog(), new DirectoryAssemblyCatalog())
                .Load()
                .LoadModules<InstrumentModule>(kernel)
                .LoadModules<ApplicationModule>(kernel);
        }

        /// <summary>
        /// Every ApplicationModule is initialized with the kernel first, and only then does each
        /// InstrumentModule register its instruments with the singleton InstrumentFactory.
        /// </summary>
        private void InitModules(StandardKernel kernel) {
            foreach (ApplicationModule applicationModule in ServiceLocator.Current.GetAllInstances<ApplicationModule>()) {
                applicationModule.Init(kernel);
            }

            InstrumentFactory factory = ServiceLocator.Current.GetInstance<InstrumentFactory>();

            foreach (InstrumentModule applicationModule in ServiceLocator.Current.GetAllInstances<InstrumentModule>()) {
                applicationModule.RegisterInstruments(factory);
            }
        }

        /// <summary>
        /// Called from OnShutdown before the providers are disposed.
        /// </summary>
        private void ShutdownModules() {
            foreach (ApplicationModule applicationModule in ServiceLocator.Current.GetAllInstances<ApplicationModule>()) {
                applicationModule.Shutdown();
            }
        }
    }

}
