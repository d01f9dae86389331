using System.Windows;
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
            ServiceLocator.Current.GetInstance<This.Modularity.UseCaseManager>().GetUseCase(SharedUseCaseKeys.Debug)?.Activate();

        }

    }
}
