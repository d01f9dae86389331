using System.Linq;
using System.Windows;
using Lorvenex.Windows.Modularity;
using This.ServiceLocation;

namespace Lorvenex.Instruments.Diagnostics.Common.Pages
{
    /// <summary>
    /// Interaction logic for DebugWindows.xaml
    /// </summary>
    public partial class DebugWindows : Window
    {
        /// <summary>
        /// Refers to the open debug window; cleared on close so a stale window is not reused.
        /// </summary>
        public static DebugWindows Current { get; set; }
        public DebugWindows()
        {
            InitializeComponent();
        }

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            // Closing the window also deactivates the debug use case, pairing with the activation
            // in ShowDiagnostic.
            Current = null;
            ServiceLocator.Current.GetInstance<This.Modularity.UseCaseManager>().GetUseCase(SharedUseCaseKeys.Debug)?.Deactivate();
        }

        public static void ShowDiagnostic()
        {
            // Every call opens a new window and replaces Current.
            var window=new DebugWindows();
            DebugWindows.Current=window;
            window.Show();
            // Activated after Show so the debug views have a visible window to load into.
            GetDebugUseCase()?.Activate();

        }

        /// <summary>
        /// The debug use case. The first time the window opens it is added under the root use case,
        /// with the debug plugins of every application module as its children, by Order.
        /// </summary>
        private static This.Modularity.UseCase GetDebugUseCase()
        {
            var manager = ServiceLocator.Current.GetInstance<This.Modularity.UseCaseManager>();
            var debug = manager.GetUseCase(SharedUseCaseKeys.Debug);
            if (debug != null || manager.UseCase == null)
                return debug;

            // A scope of its own, so activating it leaves the application's active use case alone.
            debug = new This.Modularity.UseCase(SharedUseCaseKeys.Debug, new This.Modularity.UseCaseScope());
            ServiceLocator.Current.GetAllInstances<ApplicationModule>()
                          .SelectMany(m => m.GetPlugins(debug))
                          .OrderBy(p => p.Order)
                          .ToList()
                          .ForEach(p => debug.Add(p.UseCase));
            manager.UseCase.Add(debug);
            manager.RegisterTypes(new[] { debug }.Concat(debug.Children));
            return debug;
        }

    }
}
