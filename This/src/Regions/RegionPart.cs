/*
 * Links one view to one use case part inside a region and owns that link until it is detached. The
 * constructor attaches at once: it activates the view, gives it the part's view model as
 * DataContext, runs the region manager's view strategies, and shows the view in a ContentControl
 * target. DetachView reverses these steps and clears View, UseCasePart and Region, after which
 * IsAlive is false. ReattachView shows the same view again without running the strategies again.
 * CanDetachView lets the view veto deactivation before a detach.
 */
using System.Windows;
using System.Windows.Controls;
using This.Internal;
using This.Logging;
using This.Modularity;
using This.ViewModels;

namespace This.Regions
{
    public class RegionPart : NotificationObject
    {
        /// <summary>
        /// Created for the concrete runtime type, so log entries name any subclass.
        /// </summary>
        ILoggerFacade logger;

        public Region Region
        {
            get;
            private set;
        }

        public object View
        {
            get;
            private set;
        }

        public UseCasePart UseCasePart
        {
            get;
            private set;
        }

        /// <summary>
        /// Items returned by each strategy on attach. Detach calls each of them with the view
        /// model.
        /// </summary>
        public System.Collections.Generic.List<IViewStrategyItem> StrategyItems
        {
            get;
            private set;
        } = new System.Collections.Generic.List<IViewStrategyItem>();


        public RegionPart(Region region, object view, UseCasePart part)
        {
            Guard.ThrowArgumentNullException(region, "region");
            Guard.ThrowArgumentNullException(view, "view");
            Guard.ThrowArgumentNullException(part, "part");

            logger = LoggerManagerFacade.CreateLogger(GetType());

            this.Region = region;

            this.AttachView(view, part);
        }

        /// <summary>
        /// Placeholders are numbered out of argument order: {0} view type, {3} region key, {2} use
        /// case key, {1} part key.
        /// </summary>
        private void AttachView(object view, UseCasePart part)
        {
            logger.Info(string.Format("Attach view '{0}' in region '{3}' for usecase '{2}' and part '{1}'",
                view == null ? "<null>" : view.GetType(), part.Key, part.UseCase.Key, Region.Key));

            var viewActivation = view as IViewActivation;
            if (viewActivation != null)
            {
                // The view is activated before its DataContext is set and before strategies run.
                viewActivation.Activate(part);
            }

            var el = view as FrameworkElement;
            // An existing DataContext is kept. Detach clears it either way.
            if (el != null && el.DataContext == null)
            {
                el.DataContext = part.ViewModel;
            }

            if (Region.RegionManager != null)
            {
                foreach (var strategy in Region.RegionManager.ViewStrategies)
                {
                    var strategies = strategy.AttachView(view, part);
                    if (strategies != null)
                    {
                        // A strategy returning null adds nothing.
                        StrategyItems.AddRange(strategies);
                    }
                }
            }

            var ctrl = Region.Target as ContentControl;
            if (ctrl != null)
            {
                // Only ContentControl targets get the view as content here.
                ctrl.Content = view;
            }

            // View and UseCasePart are set last, so IsAlive turns true only after every attach
            // step has run.
            View = view;
            UseCasePart = part;

            RaisePropertyChanged(nameof(IsAlive));
        }

        public bool IsAlive
        {
            get => this.View != null && UseCasePart != null;
        }


        /// <summary>
        /// Must run at most once: it reads UseCasePart and Region, then sets both to null. The view
        /// is deactivated first, then its DataContext is cleared, then the manager strategies and
        /// the stored items detach it, and last the content is cleared.
        /// </summary>
        internal void DetachView()
        {
            logger.Info(string.Format("Detach view '{0}' in region '{3}' for usecase '{2}' and part '{1}'",
                View == null ? "<null>" : View.GetType(), UseCasePart.Key, UseCasePart.UseCase.Key, Region.Key));

            var viewActivation = View as IViewActivation;
            if (viewActivation != null)
            {
                viewActivation.Deactivate(UseCasePart);
            }

            var el = View as FrameworkElement;
            if (el != null)
            {
                el.DataContext = null;
            }

            if (Region.RegionManager != null)
            {
                Region.RegionManager.ViewStrategies.ForEach(s => s.DetachView(View, UseCasePart));
            }
            // Items get the view model, not the part, and UseCasePart is still set at this point.
            StrategyItems.ForEach(s => s.DetachView(View, UseCasePart.ViewModel));

            var ctrl = Region.Target as ContentControl;
            if (ctrl != null)
            {
                ctrl.Content = null;
            }

            View = null;
            UseCasePart = null;
            Region = null;

            RaisePropertyChanged(nameof(IsAlive));
        }

        /// <summary>
        /// Views without IViewActivation can always be detached.
        /// </summary>
        internal bool CanDetachView()
        {
            var viewActivation = View as IViewActivation;
            return viewActivation?.CanDeactivate(UseCasePart) ?? true;
        }


        /// <summary>
        /// Puts the existing view back as content when another object has replaced it, then
        /// activates it again. DataContext and strategies are left as they are.
        /// </summary>
        internal void ReattachView()
        {
            this.logger.Info(string.Format("Reattach view '{0}' in region '{3}' for usecase '{2}' and part '{1}'",
                View == null ? "<null>" : View.GetType(), UseCasePart.Key, UseCasePart.UseCase.Key, Region.Key));

            var ctrl = Region.Target as ContentControl;
            if (ctrl != null && ctrl.Content != View)
            {
                ctrl.Content = View;
            }

            var viewActivation = View as IViewActivation;
            viewActivation?.Activate(UseCasePart);
        }
    }
}
