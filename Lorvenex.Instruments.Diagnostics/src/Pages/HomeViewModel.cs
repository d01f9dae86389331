/*
 * Backs the home page where the user chooses which instrument providers to use, sets their
 * connection options and starts them. Most option properties read and write the shared
 * DiagnosticsUISettings.Default object, and the start and discovery commands build init settings
 * from those values. On activation the page loads the stored credentials, queues a stop of every
 * running provider and attaches each available provider plugin under its use case branch. Starting
 * runs the enabled providers on the State task runner; when all of them start, it activates the
 * instrument selection use case. Deactivation writes the credentials back to settings.
 */
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using This;
using This.Modularity;
using This.Regions;
using This.ServiceLocation;
using This.Tasks;
using Lorvenex.Configuration;
using Lorvenex.Instruments.Diagnostics.Common.Pages;
using Lorvenex.Instruments.Diagnostics.Common.Provider;
using Lorvenex.Instruments.Diagnostics.Common.Services;
using Lorvenex.Security;
using Lorvenex.Security.Cryptography;
using Lorvenex.Windows.ViewModels;
using Lorvenex.Instruments;
using Lorvenex.Instruments.Diagnostics.Common;
using Lorvenex.Windows.Modularity;
using System.Windows;
using System.Collections.Generic;
using Lorvenex.Windows;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net;

namespace Lorvenex.Instruments.Diagnostics.Pages
{
    /// <summary>
    /// Ties this view model to the Home use case key, the shell region and HomeView.
    /// </summary>
    [This.Modularity.UseCasePart(UseCaseKey.Home, RegionKey.ShellRegion, typeof(HomeView))]
    public class HomeViewModel : CommonViewModel
    {
        UseCaseManager usecases;
        InstrumentManager instrumentManager;
        /// <summary>
        /// Copied into a list once so that starting, stopping and the can-start check all work on
        /// the same configs and can call List.ForEach.
        /// </summary>
        readonly List<IInstrumentProviderConfig> providerConfigs;
        /// <summary>
        /// Each plugin field is null when no module offers a plugin for that use case key. A null
        /// plugin hides the matching UI section and is skipped in OnActivate.
        /// </summary>
        private readonly Plugin classicProviderPlugin;
        private readonly Plugin peltProviderPlugin;
        private readonly Plugin httpProviderPlugin;

        public InstrumentBootloaderModeService BootloaderModeService { get; private set; }

        public LocalInstrumentProvider ProviderLocal { get; private set; }
        public RemoteInstrumentProvider ProviderRemote { get; private set; }
        public DCLInstrumentProvider ProviderDCL { get; private set; }

        public string User { get; set; }
        public string Password { get; set; }
        public string MainVersion { get; private set; }

        public HomeViewModel(InstrumentManager instrumentManager, UseCaseManager usecases, LocalInstrumentProvider providerLocal, RemoteInstrumentProvider providerRemote, 
            DCLInstrumentProvider dclProvider, InstrumentBootloaderModeService bootloaderModeService, IEnumerable<IInstrumentProviderConfig> providerConfigs, IEnumerable<ApplicationModule> modules)
        {
            this.instrumentManager = instrumentManager;
            ProviderDCL = dclProvider;
            ProviderLocal = providerLocal;
            ProviderRemote = providerRemote;
            BootloaderModeService = bootloaderModeService;
            // Materialized so that a lazily built sequence is not run again on each use.
            this.providerConfigs = providerConfigs.ToList();

            var appModules = modules.ToList();
            // Takes the first plugin from any module, in module order. Later matches are ignored.
            classicProviderPlugin = appModules.SelectMany(m => m.GetPlugins(new UseCase(SharedUseCaseKeys.LocalProvider))).FirstOrDefault();
            peltProviderPlugin = appModules.SelectMany(m => m.GetPlugins(new UseCase(SharedUseCaseKeys.PeltProvider))).FirstOrDefault();
            httpProviderPlugin = appModules.SelectMany(m => m.GetPlugins(new UseCase(SharedUseCaseKeys.HTTPProvider))).FirstOrDefault();
            // Shown as the application version. It comes from the entry assembly, not the assembly
            // that holds this class.
            MainVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();

            this.usecases = usecases;
            // LoadInstruments starts providers and is enabled by OnCanStartProvider.
            // ToggleProviderSupport takes an int that picks the provider flag to flip.
            CommandBindings
                .Run(AppCommands.LoadInstruments, OnStartProvider, OnCanStartProvider)
                .Run(AppCommands.ShowUartLoggerWindow, ShowUartLoggerWindow)
                .Run(AppCommands.AddDefaultBroadcast, AddDefaultBroadcast)
                .Run(AppCommands.DiscoverDclInstrument, DiscoverDclInstrument, OnCanDiscoverDclInstrument)
                .Run(AppCommands.DiscoverCloudInstrument, DiscoverCloudInstrument, OnCanDiscoverCloudInstrument )
                .Run<int>(AppCommands.ToggleProviderSupport, OnToggleProviderSupport, OnCanToggleProviderSupport)
                ;
        }

        /// <summary>
        /// The getter reports only IsFrozen, while the setter writes the same value to both
        /// IsFrozen and IsBootloaderMode. The two stay equal only when they are changed through
        /// this property.
        /// </summary>
        public bool IsBootloaderMode
        {
            get
            {
                return BootloaderModeService.IsFrozen;
            }
            set
            {
                BootloaderModeService.IsFrozen = value;
                BootloaderModeService.IsBootloaderMode = value;

                RaisePropertyChanged(nameof(IsBootloaderMode));
            }
        }

        /// <summary>
        /// Collapsed when no module supplied the plugin, so the page hides options for providers
        /// that cannot be loaded.
        /// </summary>
        public Visibility ShowClassicProviderUi => classicProviderPlugin == null ? Visibility.Collapsed : Visibility.Visible;
        public Visibility ShowPeltProviderUi => peltProviderPlugin == null ? Visibility.Collapsed : Visibility.Visible;
        public Visibility ShowHTTPProviderUi => httpProviderPlugin == null ? Visibility.Collapsed : Visibility.Visible;

        #region Values

        /// <summary>
        /// Each property in this region stores its value on the shared settings instance instead of
        /// in a field, then raises change notification. A new instance of this view model therefore
        /// shows whatever an earlier one set.
        /// </summary>
        public string ProviderLocalHost
        {
            get { return DiagnosticsUISettings.Default.LocalHost; }
            set
            {
                DiagnosticsUISettings.Default.LocalHost = value;
                RaisePropertyChanged(() => ProviderLocalHost);
            }
        }

        public string ProviderRemoteHost
        {
            get { return DiagnosticsUISettings.Default.RemoteHost; }
            set
            {
                DiagnosticsUISettings.Default.RemoteHost = value;
                RaisePropertyChanged(() => ProviderRemoteHost);
            }
        }

        public bool UseLocalHost
        {
            get { return DiagnosticsUISettings.Default.UseLocalHost; }
            set
            {
                DiagnosticsUISettings.Default.UseLocalHost = value;
                RaisePropertyChanged(() => UseLocalHost);
            }
        }

        public bool UseLocalHostWithUSB
        {
            get { return DiagnosticsUISettings.Default.UseLocalHostWithUSB; }
            set
            {
                DiagnosticsUISettings.Default.UseLocalHostWithUSB = value;
                RaisePropertyChanged(() => UseLocalHostWithUSB);
            }
        }

        public bool UseLocalHostUSBAutoConnect
        {
            get { return DiagnosticsUISettings.Default.UseLocalHostUSBAutoConnect; }
            set
            {
                DiagnosticsUISettings.Default.UseLocalHostUSBAutoConnect = value;
                RaisePropertyChanged(() => UseLocalHostUSBAutoConnect);
            }
        }

        public bool UseLocalHostCloudConnections
        {
            get { return DiagnosticsUISettings.Default.UseLocalHostCloudConnections; }
            set
            {
                DiagnosticsUISettings.Default.UseLocalHostCloudConnections = value;
                RaisePropertyChanged(() => UseLocalHostCloudConnections);
            }
        }

        public string CloudDeviceList
        {
            get { return DiagnosticsUISettings.Default.CloudDeviceList; }
            set
            {
                DiagnosticsUISettings.Default.CloudDeviceList = value;
                RaisePropertyChanged(() => CloudDeviceList);
            }
        }

        public string CloudDiscoveryList
        {
            get { return DiagnosticsUISettings.Default.CloudDiscoveryList; }
            set
            {
                DiagnosticsUISettings.Default.CloudDiscoveryList = value;
                RaisePropertyChanged(() => CloudDiscoveryList);
            }
        }

        public bool UseCertificateName
        {
            get { return DiagnosticsUISettings.Default.UseCertificateName; }
            set
            {
                DiagnosticsUISettings.Default.UseCertificateName = value;
                RaisePropertyChanged(() => UseCertificateName);
            }
        }

        public string CloudCertificateName
        {
            get { return DiagnosticsUISettings.Default.CloudCertificateName; }
            set
            {
                DiagnosticsUISettings.Default.CloudCertificateName = value;
                RaisePropertyChanged(() => CloudCertificateName);
            }
        }

        public bool UseCloudDCLTestInstance
        {
            get { return DiagnosticsUISettings.Default.UseCloudDCLTestInstance; }
            set
            {
                DiagnosticsUISettings.Default.UseCloudDCLTestInstance = value;
                RaisePropertyChanged(() => UseCloudDCLTestInstance);
            }
        }

        public string CloudDCLTestServerAddress
        {
            get { return DiagnosticsUISettings.Default.CloudDCLTestServerAddress; }
            set
            {
                DiagnosticsUISettings.Default.CloudDCLTestServerAddress = value;
                RaisePropertyChanged(() => CloudDCLTestServerAddress);
            }
        }

        public bool UseLocalProvider
        {
            get { return DiagnosticsUISettings.Default.UseLocalProvider; }
            set
            {
                DiagnosticsUISettings.Default.UseLocalProvider = value;
                RaisePropertyChanged(() => UseLocalProvider);
            }
        }

        public bool UseRemoteProvider
        {
            get { return DiagnosticsUISettings.Default.UseRemoteProvider; }
            set
            {
                DiagnosticsUISettings.Default.UseRemoteProvider = value;
                RaisePropertyChanged(() => UseRemoteProvider);
            }
        }

        public bool UseDCLProvider
        {
            get { return DiagnosticsUISettings.Default.UseDCLProvider; }
            set
            {
                DiagnosticsUISettings.Default.UseDCLProvider = value;
                RaisePropertyChanged(() => UseDCLProvider);
            }
        }

        public bool UseDCLTestInstance
        {
            get { return DiagnosticsUISettings.Default.UseDCLTestInstance; }
            set
            {
                DiagnosticsUISettings.Default.UseDCLTestInstance = value;
                RaisePropertyChanged(() => UseDCLTestInstance);
            }
        }

        public bool UseDCLWebSocketEvents
        {
            get { return DiagnosticsUISettings.Default.UseDCLWebSocketEvents; }
            set
            {
                DiagnosticsUISettings.Default.UseDCLWebSocketEvents = value;
                RaisePropertyChanged(() => UseDCLWebSocketEvents);
            }
        }

        public bool UseDefaultProxyAuthentication
        {
            get { return DiagnosticsUISettings.Default.UseDefaultProxyAuthentication; }
            set
            {
                DiagnosticsUISettings.Default.UseDefaultProxyAuthentication = value;
                RaisePropertyChanged(() => UseDefaultProxyAuthentication);
            }
        }

        public string DCLTestServerAddress
        {
            get { return DiagnosticsUISettings.Default.DCLTestServerAddress; }
            set
            {
                DiagnosticsUISettings.Default.DCLTestServerAddress = value;
                RaisePropertyChanged(() => DCLTestServerAddress);
            }
        }

        public string DCLDeviceList
        {
            get { return DiagnosticsUISettings.Default.DCLDeviceList; }
            set
            {
                DiagnosticsUISettings.Default.DCLDeviceList = value;
                RaisePropertyChanged(() => DCLDeviceList);
            }
        }

        /// <summary>
        /// Unlike its neighbours, this list lives only in this instance and starts as null.
        /// DiscoverDclInstrumentInternal rewrites it to hold just the codes that failed.
        /// </summary>
        private string dCLDiscoveryList;
        public string DCLDiscoveryList
        {
            get { return dCLDiscoveryList; }
            set
            {
                dCLDiscoveryList = value;
                RaisePropertyChanged(() => DCLDiscoveryList);
            }
        }


        #endregion

        #region OnActivate, OnDeactivate

        /// <summary>
        /// Credentials are loaded first, so User and Password are filled before the user can start
        /// a provider from this page.
        /// </summary>
        protected override void OnActivate(UseCasePart part)
        {
            LoadCredentials();

            // The stop is queued on the State runner and not awaited. The plugin branches below
            // are attached while it runs.
            State.RunAsync(a => StopProvidersAsync());

            // For each of the three provider kinds, the plugin's use case is looked up under its
            // branch by key. It is added and its types registered with the use case and region
            // managers only when missing, so a later activation reuses the branch already
            // attached. ActivatePath then runs on the branch every time.
            var providersBranch = part.UseCase.TryGet(SharedUseCaseKeys.LocalProvider);

            if (providersBranch != null && classicProviderPlugin  != null)
            {
                var providerBranch = providersBranch?.TryGet(classicProviderPlugin.UseCase?.Key);
                if (providerBranch == null)
                {
                    providerBranch = classicProviderPlugin.UseCase;
                    providersBranch.Add(providerBranch);

                    // These managers come from the service locator, not from the injected usecases
                    // field.
                    var manager = (UseCaseManager)ServiceLocator.Current.GetInstance(typeof(UseCaseManager));
                    var regionManager = (RegionManager)ServiceLocator.Current.GetInstance(typeof(RegionManager));
                    manager.RegisterTypes(classicProviderPlugin.UseCase.AsEnumerable());
                    regionManager.RegisterTypes(classicProviderPlugin.UseCase.AsEnumerable());
                }
                providerBranch?.ActivatePath();
            }
            var peltBranch = part.UseCase.TryGet(SharedUseCaseKeys.PeltProvider);

            if (peltBranch!= null && peltProviderPlugin != null)
            {
                var providerBranch = peltBranch?.TryGet(peltProviderPlugin.UseCase?.Key);
                if (providerBranch == null)
                {
                    providerBranch = peltProviderPlugin.UseCase;
                    peltBranch.Add(providerBranch);

                    var manager = (UseCaseManager)ServiceLocator.Current.GetInstance(typeof(UseCaseManager));
                    var regionManager = (RegionManager)ServiceLocator.Current.GetInstance(typeof(RegionManager));
                    manager.RegisterTypes(peltProviderPlugin.UseCase.AsEnumerable());
                    regionManager.RegisterTypes(peltProviderPlugin.UseCase.AsEnumerable());
                }
                providerBranch?.ActivatePath();
            }

            var httpBranch = part.UseCase.TryGet(SharedUseCaseKeys.HTTPProvider);

            if (httpBranch != null && httpProviderPlugin != null)
            {
                var providerBranch = httpBranch?.TryGet(httpProviderPlugin.UseCase?.Key);
                if (providerBranch == null)
                {
                    providerBranch = httpProviderPlugin.UseCase;
                    httpBranch.Add(providerBranch);

                    var manager = (UseCaseManager)ServiceLocator.Current.GetInstance(typeof(UseCaseManager));
                    var regionManager = (RegionManager)ServiceLocator.Current.GetInstance(typeof(RegionManager));
                    manager.RegisterTypes(httpProviderPlugin.UseCase.AsEnumerable());
                    regionManager.RegisterTypes(httpProviderPlugin.UseCase.AsEnumerable());
                }
                providerBranch?.ActivatePath();
            }
        }

        /// <summary>
        /// Base deactivation runs before the credentials are saved.
        /// </summary>
        protected override void OnDeactivate(UseCasePart part)
        {
            base.OnDeactivate(part);
            SaveCredentials();
        }
        #endregion

        #region UartLogger

        private void ShowUartLoggerWindow()
        {
            UartLoggerWindow.ShowLoggerWindow();
        }

        #endregion

        #region AddBroadcast

        private void AddDefaultBroadcast()
        {
            var broadcast = GetDefaultBroadcastAddress()?.ToString();

            if (string.IsNullOrEmpty(broadcast))
                return;

            if (string.IsNullOrEmpty(ProviderLocalHost))
                ProviderLocalHost = broadcast;
            else
                ProviderLocalHost += "; " + broadcast;
        }

        #endregion
        #region DCL discovery

        /// <summary>
        /// Both discovery commands are enabled only while the State runner is idle.
        /// </summary>
        private bool OnCanDiscoverDclInstrument() => State.IsReady;
        private bool OnCanDiscoverCloudInstrument() => State.IsReady;
        /// <summary>
        /// The discovery runs through State.RunAsyncTask, so whatever the runner does with its
        /// exceptions also applies to the errors DiscoverDclInstrumentInternal throws.
        /// </summary>
        private async void DiscoverDclInstrument() => await State.RunAsyncTask(DiscoverDclInstrumentInternal);

        /// <summary>
        /// Starts the local provider with TCP/IP and USB turned off and only cloud connections on.
        /// It discovers a device id for CloudDiscoveryList and requests authorization for it. The
        /// returned access code is then added to CloudDeviceList.
        /// </summary>
        private void DiscoverCloudInstrument()
        {
            var initSettings = new InitSettings();
            {
                initSettings.EnableTCPIP = false;
                initSettings.EnableUSB = false;
                initSettings.USBAutoConnect = false;
                initSettings.EnableCloudConnections = true;
                if (UseCertificateName)
                    initSettings.CertificateName = CloudCertificateName;
                if (UseCloudDCLTestInstance)
                    initSettings.DclTestServerAddress = CloudDCLTestServerAddress;
                // The round-trip "o" time format contains colons, and each one is replaced by a
                // hyphen in the log file name.
                initSettings.LogName = $"log-{DateTime.Now:o}".Replace(":", "-") + ".txt";
            }
            // The provider must be running for the discovery calls. The finally block stops it
            // even when discovery or authorization throws, and the exception still propagates.
            ProviderLocal.Run(User, Password, initSettings);

            try
            {
                var accessCode = ProviderLocal.DiscoverCloudDeviceId(CloudDiscoveryList);
                ProviderLocal.RequestCloudDeviceAuthorization(CloudDiscoveryList, accessCode);

                // Appends with ", " as the separator, or uses the code alone when the list is
                // empty. For example "A1" becomes "A1, B2".
                CloudDeviceList = !string.IsNullOrEmpty(CloudDeviceList) ? 
                    $"{CloudDeviceList}, {accessCode}" : accessCode;

            }
            finally
            {
                ProviderLocal.Stop();
            }
        }

        /// <summary>
        /// Runs a one-time discovery for each code parsed from DCLDiscoveryList, using a separate
        /// DCLInstrumentProvider that is only used for this. Successful access codes are appended
        /// to DCLDeviceList and failed codes are collected. For example, with codes A, B and C
        /// where only B fails, DCLDeviceList gains the access codes for A and C, DCLDiscoveryList
        /// becomes "B", and a message for B's failure is thrown.
        /// </summary>
        private async Task DiscoverDclInstrumentInternal()
        {
            var discoverOnlyProvider = new DCLInstrumentProvider();
            List<string> undiscoveredCodes = new List<string>();
            List<InstrumentDiscoveryResult> undiscovered = new List<InstrumentDiscoveryResult>();
            foreach (var discoverCode in LocalInstrumentProvider.GetCloudDeviceList(DCLDiscoveryList))
            {
                // Each code gets its own one-minute cancellation window, so one slow code cannot
                // use up the time of the others.
                using var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromMinutes(1));
                // A new DclInitSettings is built for every code, which also opens the certificate
                // store again each time.
                var result = await discoverOnlyProvider.OneTimeDiscovery(GetDclInitSettings(), discoverCode, cts.Token);
                if (result.Result == InstrumentDiscoveryResultType.Successful)
                {
                    DCLDeviceList = !string.IsNullOrEmpty(DCLDeviceList) ?
                        $"{DCLDeviceList}, {result.AccessCode}" : result.AccessCode;
                }
                else
                {
                    undiscovered.Add(result);
                    undiscoveredCodes.Add(discoverCode);
                }
            }
            // Joined with a bare comma, unlike the ", " used when appending to the device lists.
            // With no failures the list becomes empty.
            DCLDiscoveryList = string.Join(',', undiscoveredCodes);

            // With two or more failures only a general message is thrown, and the codes left in
            // DCLDiscoveryList show which ones failed. With exactly one failure its result type
            // picks a specific message. Result types not listed map to
            // ArgumentOutOfRangeException.
            if (undiscovered.Count > 1)
            {
                throw new InvalidOperationException("Some discoveries failed.");
            }
            else if (undiscovered.Any())
            {
                var discoveryResult = undiscovered.Single();

                Exception ex = discoveryResult.Result switch
                {
                    InstrumentDiscoveryResultType.DeviceNotFound => new InvalidOperationException("No device found - check if the code was correct."),
                    InstrumentDiscoveryResultType.Timeout => new InvalidOperationException("Timeout while trying to connect instrument."),
                    InstrumentDiscoveryResultType.AccessDenied => new InvalidOperationException("Instrument denied connection access - check for forbidden certificates in device or make sure the discovery screen is open."),
                    InstrumentDiscoveryResultType.Canceled => new InvalidOperationException("The connection attempt was canceled on the instrument."),
                    _ => new ArgumentOutOfRangeException()
                };
                throw ex;
            }
        }

        #endregion
        #region own methods

        private void PrepareWindow(UseCaseApplicationWindow window)
        {
            window.ShowInTaskbar = true;
        }

        /// <summary>
        /// Only numbers 1 to 4 are accepted, and only while the State runner is idle.
        /// </summary>
        private bool OnCanToggleProviderSupport(int provider)
        {
            if (provider < 1 || provider > 4)
                return false;

            return State.IsReady;
        }

        /// <summary>
        /// Repeats the can-execute check so that a direct call with an out-of-range number, or a
        /// call while busy, does nothing. Numbers 1, 2 and 4 each flip one provider flag.
        /// </summary>
        private void OnToggleProviderSupport(int provider)
        {
            if (!OnCanToggleProviderSupport(provider))
                return;

            if (provider == 1)
            {
                UseLocalProvider = !UseLocalProvider;
                return;
            }

            if (provider == 2)
            {
                UseRemoteProvider = !UseRemoteProvider;
                return;
            }

            if (provider == 4)
            {
                UseDCLProvider = !UseDCLProvider;
            }
        }

        /// <summary>
        /// While idle, start is allowed when any source is enabled: DCL, local, a provider config
        /// whose CanRun is true, or remote. For example, with only UseRemoteProvider set the result
        /// is true, and with nothing set it is false.
        /// </summary>
        private bool OnCanStartProvider()
        {
            if (State.IsReady)
            {
                if (!UseDCLProvider && !UseLocalProvider && !providerConfigs.Any(p => p.CanRun))
                    return UseRemoteProvider;
                return true;
            }
            return false;
        }

        private void OnStartProvider()
        {
            if (!OnCanStartProvider())
                return;

            // Clears any error left from an earlier attempt before the new start is queued.
            Error = null;
            State.RunAsync(StartProviderAsync);
        }

        /// <summary>
        /// Starts local, config, remote and DCL providers in that order. The local host range list
        /// is filled only when TCP/IP is on, and the cloud device list only when cloud connections
        /// are on.
        /// </summary>
        void StartProviderAsync(TaskProgress<string> obj)
        {
            try
            {
                if (UseLocalProvider)
                {
                    var initSettings = new InitSettings();
                    {

                        if (UseLocalHost)
                            initSettings.IPAddressRanges.AddRange(LocalInstrumentProvider.GetHosts(ProviderLocalHost));

                        initSettings.EnableTCPIP = UseLocalHost;
                        initSettings.EnableUSB = UseLocalHostWithUSB;
                        initSettings.USBAutoConnect = UseLocalHostUSBAutoConnect;
                        initSettings.EnableCloudConnections = UseLocalHostCloudConnections;
                        if (UseLocalHostCloudConnections)
                            initSettings.CloudDeviceList.AddRange(LocalInstrumentProvider.GetCloudDeviceList(CloudDeviceList));

                        if (UseCertificateName)
                            initSettings.CertificateName = CloudCertificateName;
                        if (UseCloudDCLTestInstance)
                            initSettings.DclTestServerAddress = CloudDCLTestServerAddress;
                        initSettings.LogName = $"log-{DateTime.Now:o}".Replace(":", "-") + ".txt";
                    }
                    ProviderLocal.Run(User, Password, initSettings);
                }

                // Every config's Run is called here, whether or not its CanRun is true.
                providerConfigs.ForEach(p => p.Run());

                if (UseRemoteProvider)
                    ProviderRemote.Run(ProviderRemoteHost);

                if (UseDCLProvider)
                {
                    // The DCL provider receives the access codes saved by discovery, parsed from
                    // DCLDeviceList, before it runs.
                    ProviderDCL.AddInstrumentIdentifiers(LocalInstrumentProvider.GetCloudDeviceList(DCLDeviceList));
                    ProviderDCL.Run(GetDclInitSettings());
                }
            }
            catch (Exception)
            {
                // Any failure stops each enabled provider that reports running, and every config,
                // then rethrows. A partial start therefore does not leave some providers running.
                if (UseLocalProvider && ProviderLocal.IsRunning)
                    ProviderLocal.Stop();

                providerConfigs.ForEach(p => p.Stop());

                if (UseRemoteProvider && ProviderRemote.IsRunning)
                    ProviderRemote.Stop();

                if (UseDCLProvider && ProviderDCL.IsRunning)
                    ProviderDCL.Stop();

                throw;
            }

            // Reached only when all starts succeed. Navigation goes through the synchronization
            // context because this method runs on the State runner.
            State.Synchronization.Send(OnProviderStarted);
        }

        /// <summary>
        /// Picks the first certificate in the current user's personal store that has a fixed issuer
        /// name. AccessCertificate stays null when none matches. The test-instance option sets an
        /// https request URI built from DCLTestServerAddress and pins the API version.
        /// </summary>
        private DCLInitSettings GetDclInitSettings()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            var cert = store.Certificates.FirstOrDefault(cert => cert.Issuer == "CN=LORVENEX DCL-API CA");

            var initSettings = new DCLInitSettings
            {
                UseDefaultProxyAuthentication = this.UseDefaultProxyAuthentication,
                AccessCertificate = cert,
                SwitchToWebSocketForEvents = UseDCLWebSocketEvents,
            };

            if (UseDCLTestInstance)
            {
                initSettings.DCLRequestUri = "https://" + DCLTestServerAddress;
                initSettings.ApiVersion = DclApiVersion.v2_0;
            }

            return initSettings;
        }

        private void OnProviderStarted()
        {
            usecases.GetUseCase(UseCaseKey.InstrumentSelection).ActivatePath();
        }

        /// <summary>
        /// Instruments are disposed first, and any exception during disposal is ignored so that the
        /// providers are still stopped. A provider is stopped only when it reports running, but
        /// every config's Stop is called.
        /// </summary>
        private void StopProvidersAsync()
        {
            try { instrumentManager.Instruments.ToList().ForEach(i => i.Dispose()); } catch { };

            if (ProviderLocal.IsRunning)
                ProviderLocal.Stop();
            if (ProviderRemote.IsRunning)
                ProviderRemote.Stop();

            providerConfigs.ForEach(p => p.Stop());
            
            if (ProviderDCL.IsRunning)
                ProviderDCL.Stop();

        }

        /// <summary>
        /// A non-empty value stored in settings takes precedence over the app config default. A
        /// value is decrypted and assigned only when one is found, so otherwise User and Password
        /// keep their current values.
        /// </summary>
        [ExecutionAccess]
        private void LoadCredentials()
        {
            string password = null;
            string user = null;
            if (!string.IsNullOrEmpty(DiagnosticsUISettings.Default.LocalHostPassword))
            {
                password = DiagnosticsUISettings.Default.LocalHostPassword;
            }
            else
            {
                password = ConfigurationManager.AppSettings.Get("LocalProviderDefaultPassword");
            }
            if (!string.IsNullOrEmpty(DiagnosticsUISettings.Default.LocalHostUser))
            {
                user = DiagnosticsUISettings.Default.LocalHostUser;
            }
            else
            {
                user = ConfigurationManager.AppSettings.Get("LocalProviderDefaultUser");
            }
            if (!string.IsNullOrEmpty(password))
                Password = Crypter.Decrypt(password);
            if (!string.IsNullOrEmpty(user))
                User = Crypter.Decrypt(user);
        }

        [ExecutionAccess]
        private void SaveCredentials()
        {
            // Empty credentials are stored as null. On the next load, LoadCredentials then falls
            // back to the app config defaults.
            DiagnosticsUISettings.Default.LocalHostPassword = string.IsNullOrEmpty(Password) ? null : Crypter.Encrypt(Password);
            DiagnosticsUISettings.Default.LocalHostUser = string.IsNullOrEmpty(User) ? null : Crypter.Encrypt(User);
        }

        /// <summary>
        /// Takes the first adapter that is up, is not loopback or receive-only, supports multicast
        /// and has a gateway. It uses that adapter's first IPv4 unicast address, and the inner loop
        /// returns on its first item. Returns null when no adapter qualifies.
        /// </summary>
        private static IPAddress GetDefaultBroadcastAddress()
        {
            foreach (var netAdapter in NetworkInterface.GetAllNetworkInterfaces()
                .Where(i => i.NetworkInterfaceType != NetworkInterfaceType.Loopback && i.OperationalStatus == OperationalStatus.Up &&
                            !i.IsReceiveOnly && i.SupportsMulticast))
            {
                if (netAdapter.GetIPProperties().GatewayAddresses.Any())
                {
                    foreach (
                        var ipInfo in
                            netAdapter.GetIPProperties().UnicastAddresses.Where(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork)
                    )
                    {
                        return GetBroadcastAddress(ipInfo.Address, ipInfo.IPv4Mask);
                    }
                }
            }

            return null;
        }

        private static IPAddress GetBroadcastAddress(IPAddress address, IPAddress subnetMask)
        {
            byte[] ipAdressBytes = address.GetAddressBytes();
            byte[] subnetMaskBytes = subnetMask.GetAddressBytes();

            // An IPv4 address paired with an IPv6-length mask would otherwise give a wrong
            // combined array, so mismatched lengths throw.
            if (ipAdressBytes.Length != subnetMaskBytes.Length)
                throw new System.ArgumentException("Lengths of IP address and subnet mask do not match.");

            byte[] broadcastAddress = new byte[ipAdressBytes.Length];
            for (int i = 0; i < broadcastAddress.Length; i++)
            {
                broadcastAddress[i] = (byte)(ipAdressBytes[i] | (subnetMaskBytes[i] ^ 255));
            }
            return new IPAddress(broadcastAddress);
        }

        #endregion
    }
}
