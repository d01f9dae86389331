/*
 * Connects region views to regions declared on elements and to the use case parts that activate
 * them. Setting the RegionKey attached property creates a Region through the RegionManager
 * resolved from the service locator. RegionView definitions come from RegionViewAttribute on
 * loaded types or from Add. When a region and a matching active part meet, whether on region
 * creation, on Add or when the UseCaseManager reports part activation, a view is created and
 * attached; part deactivation detaches it. Regions that lost their target or were replaced under
 * the same key move to a lifetime list, which Collect prunes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using This.Internal;
using This.Logging;
using This.Modularity;
using This.ServiceLocation;

namespace This.Regions {
    public class RegionManager : IUseCaseActivationAware {
        private ILoggerFacade logger;
        /// <summary>
        /// RaiseRegionChanged notifies these handlers in registration order.
        /// </summary>
        private readonly List<IRegionManagerEventHandler> eventHandler;
        private readonly ObservableCollection<Region> regions;
        /// <summary>
        /// Regions retired by RefreshCollections; each is kept until its target is dead and it has
        /// no pending part lifetimes.
        /// </summary>
        private readonly ObservableCollection<Region> lifetimeRegions;
        private readonly ObservableCollection<RegionView> regionViews;
        private UseCaseManager _UseCaseManager;

        /// <summary>
        /// A change to this attached property on an element, outside design mode, creates a new
        /// region for that element under the new value.
        /// </summary>
        public static readonly DependencyProperty RegionKeyProperty =
            DependencyProperty.RegisterAttached(
            "RegionKey",
            typeof(object),
            typeof(RegionManager),
            new PropertyMetadata(null, RegionManager.OnSetRegionKey));
        
        public ReadOnlyObservableCollection<Region> Regions {
            get;
            private set;
        }

        public ReadOnlyObservableCollection<RegionView> RegionViews {
            get;
            private set;
        }

        public ReadOnlyObservableCollection<Region> LifetimeRegions {
            get;
            private set;
        }

        public List<IViewStrategy> ViewStrategies {
            get;
            private set;
        }

        public IServiceLocator Services {
            get;
            set;
        }

        public RegionManager() {
            this.logger = LoggerManagerFacade.CreateLogger(this.GetType());
            this.eventHandler = new List<IRegionManagerEventHandler>();
            this.ViewStrategies = new List<IViewStrategy>();
            // A new manager always starts with the command binding strategy in its list.
            ViewStrategies.Add(new CommandBindingViewStrategy());
            this.regions = new ObservableCollection<Region>();
            this.lifetimeRegions = new ObservableCollection<Region>();
            this.regionViews = new ObservableCollection<RegionView>();
            this.Regions = new ReadOnlyObservableCollection<Region>(regions);
            this.RegionViews = new ReadOnlyObservableCollection<RegionView>(regionViews);
            this.LifetimeRegions = new ReadOnlyObservableCollection<Region>(lifetimeRegions);
            // Both are resolved in the constructor, so the service locator must be set up before a
            // RegionManager is created.
            this.Services = ServiceLocator.Current;
            this.UseCaseManager = this.Services.GetInstance<UseCaseManager>();
        }
        
        public UseCaseManager UseCaseManager {
            get {
                return this._UseCaseManager;
            }
            // The old manager stops sending activation callbacks to this instance; the new one
            // starts, and gets this instance as its RegionManager.
            set {
                if (this._UseCaseManager != null) {
                    this._UseCaseManager.UnregisterActivationObserver(this);
                }
                this._UseCaseManager = value;
                if (this._UseCaseManager != null) {
                    this._UseCaseManager.RegisterActivationObserver(this);
                    this._UseCaseManager.RegionManager = this;
                }
                this.OnUseCaseManagerChanged();
            }
        }

        private void OnUseCaseManagerChanged() {
        }

        public static object GetRegionKey(DependencyObject regionTarget) {
            Guard.ThrowArgumentNullException(regionTarget, nameof(regionTarget));
            return regionTarget.GetValue(RegionManager.RegionKeyProperty);
        }

        public static void SetRegionKey(DependencyObject regionTarget, object regionName) {
            Guard.ThrowArgumentNullException(regionTarget, nameof(regionTarget));
            regionTarget.SetValue(RegionManager.RegionKeyProperty, regionName);
        }

        private static void OnSetRegionKey(DependencyObject element, DependencyPropertyChangedEventArgs args) {
            // Nothing is created in the designer, so design-time previews do not resolve services.
            if (!SystemInfo.IsInDesignMode(element)) {
                RegionManager.CreateRegionFromAttachedProperty(args.NewValue, element);
            }
        }

        #region Setup

        private static void CreateRegionFromAttachedProperty(object regionKey, DependencyObject target) {
            // The region goes to the manager registered in the service locator, not to whichever
            // instance the caller holds.
            var regionManager = ServiceLocator.Current.GetInstance<RegionManager>();
            regionManager.CreateRegion(regionKey, target);
        }

        public void RegisterEventHandler(IRegionManagerEventHandler handler) {
            Guard.ThrowArgumentNullException(handler);
            // A repeated registration is ignored, so each handler gets each event once.
            if (!this.eventHandler.Contains(handler)) {
                this.eventHandler.Add(handler);
            }
        }

        public void UnregisterEventHandler(IRegionManagerEventHandler handler) {
            Guard.ThrowArgumentNullException(handler);
            if (this.eventHandler.Contains(handler)) {
                this.eventHandler.Remove(handler);
            }
        }

        internal void RaiseRegionChanged(Region region) {
            Guard.ThrowArgumentNullException(region);
            this.eventHandler.ForEach(r => r.RegionChanged(region));
        }

        public Region GetRegion(object key) {
            if (key == null) {
                return null;
            }
            // Keys are compared with Equals, and a null key never matches.
            return this.Regions.FirstOrDefault(r => RegionManager.IsRegionKeyEqual(r.Key, key));
        }

        public void RegisterTypes() {
            this.RegisterTypes(AppDomain.CurrentDomain.GetAssemblies());
        }

        public void RegisterTypes(IEnumerable<UseCase> forUseCases) {
            this.RegisterTypes(forUseCases, AppDomain.CurrentDomain.GetAssemblies());
        }

        /// <summary>
        /// Only attributes whose UseCaseKey matches a use case in forUseCases produce a RegionView,
        /// and that view is given the matching use case's key.
        /// </summary>
        public void RegisterTypes(IEnumerable<UseCase> forUseCases, IEnumerable<Assembly> assemblies) {
            Guard.ThrowArgumentNullException(forUseCases);
            Guard.ThrowArgumentNullException(assemblies);
            // The list is built once so the per-attribute lookups below do not re-enumerate the
            // caller's sequence.
            var filter = forUseCases.ToList();

            // Each type's RegionViewAttribute instances, inherited ones included, are paired with
            // the first use case in the filter whose key matches; attributes with no UseCaseKey or
            // no match are dropped.
            foreach (var p in ReflectionOperations.GetTypes(this.logger, assemblies).Select(t => new { t, attributes = t.GetCustomAttributes(typeof(RegionViewAttribute), true) }).Where(a => a.attributes != null && a.attributes.Length > 0).SelectMany(a => a.attributes.Cast<RegionViewAttribute>(), (a, i) => new { a, i }).Select(a =>
                        new {
                            u = a.i.UseCaseKey != null ? filter.FirstOrDefault(f => f.Key.IsKeyEqual(a.i.UseCaseKey)) : null,
                            a
                        }).Where(a => a.u != null).Select(x => new {
                            Type = x.a.a.t,
                            Attribute = x.a.i,
                            UseCase = x.u
                        })) {
                // Attributes without a RegionKey are skipped as well.
                if (p.Attribute.UseCaseKey != null && p.Attribute.RegionKey != null) {
                    this.Add(new RegionView(p.Attribute.RegionKey, p.Type, p.UseCase.Key, p.Attribute.UseCasePartKey));
                }
            }
        }

        public void RegisterTypes(IEnumerable<Assembly> assemblies) {
            Guard.ThrowArgumentNullException(assemblies, nameof(assemblies));
            // Unlike the filtered overload, this keeps every attribute's own UseCaseKey and does
            // not check it against any use case list.
            foreach (var a in ReflectionOperations.GetTypes(this.logger, assemblies).Select(t => new { t, attributes = t.GetCustomAttributes(typeof(RegionViewAttribute), true) }).Where(a => a.attributes != null && a.attributes.Length > 0).Select(a => new { a.t, attributes = a.attributes.Cast<RegionViewAttribute>() })) {
                foreach (var attribute in a.attributes) {
                    if (attribute.UseCaseKey != null && attribute.RegionKey != null) {
                        this.Add(new RegionView(attribute.RegionKey, a.t, attribute.UseCaseKey, attribute.UseCasePartKey));
                    }
                }
            }
        }

        public void Collect() {
            // A null key retires only regions whose target has died; the pruning pass then runs.
            this.RefreshCollections(null);
            this.CollectChildren();
        }

        public void Add(RegionView regionView) {
            Guard.ThrowArgumentNullException(regionView, nameof(regionView));
            // The connection step below still runs when an equal RegionView was already
            // registered.
            if (!this.regionViews.Any(v => v.Equals(regionView))) {
                this.regionViews.Add(regionView);
            }
            // When a live region with this key exists and the view's part is active, the view is
            // created and attached now; otherwise that waits for region creation or part
            // activation.
            var region = this.FindRegion(regionView);
            if (region != null) {
                this.OnConnectRegion(region, regionView);
            }
        }

        #endregion

        #region Region Methods

        public void CreateRegion(object regionKey, DependencyObject target) {
            var region = new Region(this, regionKey, target);
            // Any live region with the same key is retired before the new one is added, so the
            // live list holds at most one region per key; for example, setting key "Main" on a
            // second element detaches the views of the first "Main" region.
            this.RefreshCollections(region.Key);
            this.regions.Add(region);
            this.OnConnectRegion(region);
            this.RaiseRegionChanged(region);
            this.CollectChildren();
        }

        private void OnConnectRegion(Region region) {
            // Only the first registered view whose part is active and passes its selector is
            // attached; other matching views are not.
            var views = from rv in this.FindRegionViews(region) select new { rv, part = FindPart(rv) };
            var usedview = views.Where(a => a.part != null).Select(a => new { Part = a.part, RegionView = a.rv }).FirstOrDefault();
            if (usedview != null) {
                this.OnConnectRegion(region, usedview.RegionView, usedview.Part);
            }
        }

        private void OnConnectRegion(Region region, RegionView regionView) {
            var part = this.FindPart(regionView);
            if (part != null) {
                this.OnConnectRegion(region, regionView, part);
            }
        }

        private void OnConnectRegion(Region region, RegionView regionView, UseCasePart part) {
            Guard.ThrowArgumentNullException(region, nameof(region));
            Guard.ThrowArgumentNullException(regionView, nameof(regionView));
            Guard.ThrowArgumentNullException(part, nameof(part));

            // CreateView may return null, in which case nothing is attached.
            var view = regionView.CreateView(this, part);
            if (view == null) {
                return;
            }
            this.OnConnectRegion(region, part, view);
        }

        private void OnConnectRegion(Region region, UseCasePart part, object view) {
            Guard.ThrowArgumentNullException(region, nameof(region));
            Guard.ThrowArgumentNullException(view, nameof(view));
            Guard.ThrowArgumentNullException(part, nameof(part));

            region.AttachView(view, part);
        }

        private void RefreshCollections(object regionKey) {
            // A retired region is dropped only once its target is dead and WaitForCollect is
            // false.
            foreach (var lifetimeRegion in this.lifetimeRegions.Where(i => !i.WaitForCollect && !i.IsAlive).ToList()) {
                this.lifetimeRegions.Remove(lifetimeRegion);
            }
            // A snapshot is needed because the loop removes from regions; each retired region has
            // its views detached first, which fills its lifetime records, and then it is flagged
            // and moved.
            foreach (var region in this.regions.Where(r => !r.IsAlive || (regionKey != null && RegionManager.IsRegionKeyEqual(r.Key, regionKey))).ToList()) {
                region.DetachView();
                this.regions.Remove(region);
                region.IsOnlyWait = true;
                this.lifetimeRegions.Add(region);
                this.RaiseRegionChanged(region);
            }
        }

        private void CollectChildren() {
            // Live and retired regions both prune their own dead part records.
            foreach (var region in this.regions) {
                region.CollectChildren();
            }
            foreach (var region in this.lifetimeRegions) {
                region.CollectChildren();
            }
        }

        #endregion
        #region IUseCaseActivationAware

        void IUseCaseActivationAware.Activate(UseCase usecase) {
        }

        void IUseCaseActivationAware.Deactivate(UseCase usecase) {
        }
        
        bool IUseCaseActivationAware.CanDeactivate(UseCase usecase) {
            return true;
        }

        void IUseCaseActivationAware.ActivatePart(UseCasePart part) {
            // Only a null part gives null here.
            var regionViews = this.FindRegionViews(part);
            if (regionViews == null) {
                return;
            }
            foreach (var regionView in regionViews) {
                var region = this.FindRegion(regionView);
                // Views are attached only to live regions, and only while the part is still active
                // when the callback runs.
                if (region != null && part.IsActive) {
                    this.logger.Info(string.Format($"Attaching view for use case [{part.UseCase.Key}] to region [{region.Key}]"));
                    // A reactivated part gets its existing region parts reattached instead of
                    // newly created views.
                    if (part.IsReactivated) {
                        var parts = FindRegionParts(part);
                        foreach (var item in parts) {
                            item.ReattachView();
                        }
                    }
                    else {
                        this.OnConnectRegion(region, regionView, part);
                    }
                }
            }
        }

        void IUseCaseActivationAware.DeactivatePart(UseCasePart part) {
            // All matching parts are collected before any is detached.
            foreach (var regionPart in this.FindRegionParts(part).ToList()) {
                if (regionPart.Region == null) {
                    throw new InvalidOperationException("Region part already detached.");
                }
                this.logger.Info(string.Format($"Detached view for use case [{part.UseCase.Key}] from region [{regionPart.Region.Key}]"));
                regionPart.Region.DetachView(regionPart);
            }
        }

        bool IUseCaseActivationAware.CanDeactivatePart(UseCasePart part) {
            // Deactivation is refused when any region part showing this use case part reports that
            // it cannot detach its view.
            if (this.FindRegionParts(part).Any(r => !r.CanDetachView())) {
                return false;
            }
            return true;
        }

        #endregion
        #region Private Methods

        public static bool IsRegionKeyEqual(object regionKey1, object regionKey2) {
            // Two null keys are also unequal, so a null key never matches a region.
            if (regionKey1 == null || regionKey2 == null) {
                return false;
            }
            return regionKey1.Equals(regionKey2);
        }

        public IEnumerable<RegionPart> FindRegionParts(UseCasePart part) {
            if (part == null) {
                // Only live regions are searched, not the lifetime list.
                return null;
            }
            return this.regions.SelectMany(r => r.GetRegionParts(part));
        }

        private Region FindRegion(RegionView regionView) {
            if (regionView == null) {
                return null;
            }
            // Regions whose target has died are skipped even before RefreshCollections retires
            // them.
            return this.Regions.Where(r => r.IsAlive).FirstOrDefault(r => RegionManager.IsRegionKeyEqual(r.Key, regionView.RegionKey));
        }

        private IEnumerable<RegionView> FindRegionViews(Region region) {
            if (region == null) {
                return null;
            }
            return this.RegionViews.Where(v => RegionManager.IsRegionKeyEqual(v.RegionKey, region.Key));
        }

        private UseCasePart FindPart(RegionView regionView) {
            if (regionView == null) {
                return null;
            }
            if (this.UseCaseManager == null) {
                return null;
            }
            var part = this.UseCaseManager.FindActivePart(regionView.UseCaseKey, regionView.PartKey);
            // A selector may reject the active part, in which case the view is treated as having
            // no part.
            if (regionView.Selector != null && part != null && !regionView.Selector.IsFor(part)) {
                return null;
            }
            return part;
        }

        internal IEnumerable<RegionView> FindRegionViews(UseCasePart part) {
            if (part == null) {
                return null;
            }
            // Whether a view belongs to the part is decided by RegionView.HasPart.
            return this.regionViews.Where(r => r.HasPart(part));
        }
        #endregion
    }
}
