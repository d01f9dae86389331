/*
 * Default activation observer whose public interface methods each forward to a protected virtual
 * hook. Unless overridden, it allows every deactivation and ignores activation. Subclasses
 * override only the hooks they need and take effect once registered with
 * UseCaseManager.RegisterActivationObserver.
 */
using This.ViewModels;

namespace This.Modularity
{
    /// <summary>
    /// Provides a base class for components that are activation aware.
    /// </summary>
    public class UseCaseActivationAware : NotificationObject, IUseCaseActivationAware
    {
        /// <summary>
        /// Returning false vetoes the deactivation, and the manager stops asking the remaining
        /// observers.
        /// </summary>
        protected virtual bool OnCanDeactivate(UseCase usecase)
        {
            return true;
        }

        protected virtual void OnActivate(UseCase usecase)
        {
        }

        protected virtual void OnDeactivate(UseCase usecase)
        {
        }

        /// <summary>
        /// A false here makes the part refuse deactivation before its view model's own
        /// IViewModelActivation check runs.
        /// </summary>
        protected virtual bool OnCanDeactivatePart(UseCasePart part)
        {
            return true;
        }

        protected virtual void OnActivatePart(UseCasePart part)
        {
        }

        protected virtual void OnDeactivatePart(UseCasePart part)
        {
        }

        public void Activate(UseCase usecase)
        {
            OnActivate(usecase);
        }

        public void Deactivate(UseCase usecase)
        {
            OnDeactivate(usecase);
        }

        public bool CanDeactivate(UseCase usecase)
        {
            return OnCanDeactivate(usecase);
        }

        public void ActivatePart(UseCasePart part)
        {
            OnActivatePart(part);
        }

        public void DeactivatePart(UseCasePart part)
        {
            OnDeactivatePart(part);
        }

        public bool CanDeactivatePart(UseCasePart part)
        {
            return OnCanDeactivatePart(part);
        }
    }
}
