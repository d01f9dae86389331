/*
 * Tracks the views attached to one region, whose target element is held only by a weak reference.
 * Each attach wraps the view and its use case part in a RegionPart. Each detach detaches that
 * part, removes it from the live list and records a RegionPartLifetime for its view and view
 * model. That record stays until CollectChildren finds it no longer alive. Every attach and detach
 * is reported to the owning RegionManager through RaiseRegionChanged, and WaitForCollect tells the
 * manager whether such records are still pending.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using This.Internal;
using This.Modularity;

namespace This.Regions {
    public class Region {
        private readonly ObservableCollection<RegionPart> regionsParts;

        private readonly ObservableCollection<RegionPartLifetime> lifetimeRegionsParts;
        /// <summary>
        /// A weak reference does not keep the target element alive, so IsAlive turns false and
        /// Target returns null once the element has been garbage collected.
        /// </summary>
        private WeakReference targetRef;

        public object Key {
            get;
            private set;
        }

        public RegionManager RegionManager {
            get;
            private set;
        }

        public ReadOnlyObservableCollection<RegionPart> RegionsParts {
            get;
            private set;
        }

        public ReadOnlyObservableCollection<RegionPartLifetime> LifetimeRegionsParts {
            get;
            private set;
        }

        /// <summary>
        /// RegionManager sets this to true when it moves the region from its live list to its
        /// lifetime list.
        /// </summary>
        internal bool IsOnlyWait {
            get;
            set;
        }

        public Region(RegionManager regionManager, object regionKey, DependencyObject target) {
            Guard.ThrowArgumentNullException(regionKey, nameof(regionKey));
            Guard.ThrowArgumentNullException(target, nameof(target));
            Guard.ThrowArgumentNullException(regionManager, nameof(regionManager));
            this.targetRef = new WeakReference(target);
            this.RegionManager = regionManager;
            this.Key = regionKey;
            this.regionsParts = new ObservableCollection<RegionPart>();
            this.RegionsParts = new ReadOnlyObservableCollection<RegionPart>(this.regionsParts);
            this.lifetimeRegionsParts = new ObservableCollection<RegionPartLifetime>();
            this.LifetimeRegionsParts = new ReadOnlyObservableCollection<RegionPartLifetime>(this.lifetimeRegionsParts);
        }

        public bool IsAlive {
            get {
                return this.targetRef.IsAlive;
            }
        }

        /// <summary>
        /// True while any detached part still has a lifetime record; the manager keeps a dead
        /// region in its lifetime list until this turns false.
        /// </summary>
        public bool WaitForCollect {
            get {
                return this.lifetimeRegionsParts.Count > 0;
            }
        }

        public DependencyObject Target {
            get {
                return (this.targetRef.IsAlive ? (DependencyObject)this.targetRef.Target : null);
            }
        }

        internal void AttachView(object view, UseCasePart part) {
            RegionPart regionPart = new RegionPart(this, view, part);
            this.regionsParts.Add(regionPart);

            this.RegionManager.RaiseRegionChanged(this);
        }

        internal void DetachView() {
            // A snapshot is needed because DetachPart removes from regionsParts during the loop;
            // the change event is raised once, after all parts are gone.
            this.regionsParts.ToList().ForEach(this.DetachPart);
            this.RegionManager.RaiseRegionChanged(this);
        }

        internal void DetachView(RegionPart part) {
            if (!this.regionsParts.Contains(part)) {
                // A part that belongs to another region, or was already detached, throws here
                // instead of being ignored.
                throw new IndexOutOfRangeException(nameof(part));
            }
            this.DetachPart(part);
            this.RegionManager.RaiseRegionChanged(this);
        }

        internal IEnumerable<RegionPart> GetRegionParts(UseCasePart part) {
            if (part == null) {
                yield break;
            }
            // Iterating a snapshot lets callers detach the yielded parts while still enumerating;
            // every region part whose use case part is equal to the argument is returned, not just
            // the first.
            foreach (var regionPart in this.regionsParts.ToList()) {
                if (regionPart.UseCasePart != null && regionPart.UseCasePart.Equals(part)) {
                    yield return regionPart;
                }
            }
        }

        internal void CollectChildren() {
            // Only records whose tracked objects are no longer alive are dropped; the others keep
            // WaitForCollect true.
            foreach (var regionPartLifetime in this.lifetimeRegionsParts.Where(l => !l.IsAlive).ToList()) {
                this.lifetimeRegionsParts.Remove(regionPartLifetime);
            }
        }

        public override string ToString() {
            // For example, key "Main" with a live target gives "[Main Alive]".
            return $"[{this.Key} {(this.IsAlive ? "Alive" : "Dead")}]";
        }

        private void DetachPart(RegionPart part) {
            if (part == null) {
                return;
            }
            // The record is built from the part's view and view model before the part is detached
            // and removed, so those objects can still be watched for collection.
            var lifetime = new RegionPartLifetime(part.View, part.UseCasePart?.ViewModel);
            part.DetachView();
            this.regionsParts.Remove(part);
            this.lifetimeRegionsParts.Add(lifetime);
        }
    }
}
