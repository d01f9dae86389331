/*
 * Keeps IsStartScreen current by observing use-case activation, and lets the root use case veto
 * closing the window. The window registers itself with the UseCaseManager before
 * InitializeComponent runs. IsStartScreen is set while Home or Instrument is active.
 */
using Lorvenex.Windows;
using System.Windows;
using This.ServiceLocation;
using Lorvenex.Windows.Modularity;
using This.Modularity;
using Lorvenex.Instruments.Diagnostics;

namespace Lorvenex.PeltFirmwareUpdater {
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ApplicationWindow, IUseCaseActivationAware {

        public MainWindow() {
            UseCaseManager useCaseManager = ServiceLocator.Current.GetInstance<UseCaseManager>();
            useCaseManager.RegisterActivationObserver(this);

            // Each lookup is null-checked because a key may be absent from the tree; && binds
            // tighter than ||.
            IsStartScreen = useCaseManager.GetUseCase(UseCaseKey.Home) != null && useCaseManager.GetUseCase(UseCaseKey.Home).IsActive ||
                useCaseManager.GetUseCase(UseCaseKey.Instrument) != null && useCaseManager.GetUseCase(UseCaseKey.Instrument).IsActive;
            InitializeComponent();
        }

        void IUseCaseActivationAware.Activate(UseCase usecase) {
            UseCaseManager useCaseManager = ServiceLocator.Current.GetInstance<UseCaseManager>();
            // Home counts only when it is the use case being activated; Instrument counts whenever
            // it is active.
            IsStartScreen = usecase.Key.Equals(UseCaseKey.Home) ||
                useCaseManager.GetUseCase(UseCaseKey.Instrument) != null && useCaseManager.GetUseCase(UseCaseKey.Instrument).IsActive;
        }

        void IUseCaseActivationAware.Deactivate(UseCase usecase) {
        }

        bool IUseCaseActivationAware.CanDeactivate(UseCase usecase) {
            return true;
        }

        void IUseCaseActivationAware.ActivatePart(UseCasePart part) {
        }

        void IUseCaseActivationAware.DeactivatePart(UseCasePart part) {
        }

        bool IUseCaseActivationAware.CanDeactivatePart(UseCasePart part) {
            return true;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            base.OnClosing(e);

            UseCaseManager useCaseManager = ServiceLocator.Current.GetInstance<UseCaseManager>();

            // A false from Deactivate cancels the close; a missing or inactive root lets it
            // proceed.
            if (useCaseManager != null && useCaseManager.UseCase?.IsActive == true)
                e.Cancel = !useCaseManager.UseCase.Deactivate();
        }
    }

}
