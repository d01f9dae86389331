/*
 * Describes which view type belongs to a region key, a use case key and an optional part key.
 * HasPart decides whether a given use case part matches this description, and CreateView resolves
 * an instance of the view type through the region manager's services.
 */
using System;
using This.Internal;
using This.Modularity;

namespace This.Regions
{
    public class RegionView : IEquatable<RegionView>
    {
        public object RegionKey
        {
            get;
            private set;
        }

        public object PartKey
        {
            get;
            private set;
        }

        public object UseCaseKey
        {
            get;
            private set;
        }

        public Type ViewType
        {
            get;
            private set;
        }

        public RegionViewSelector Selector
        {
            get; set;
        }


        /// <summary>
        /// Region key, view type and use case key are required. A null part key means any part of
        /// the use case matches.
        /// </summary>
        public RegionView(object regionKey, Type viewType, object useCaseKey, object partKey)
        {
            Guard.ThrowArgumentNullException(regionKey, "regionKey");
            Guard.ThrowArgumentNullException(viewType, "viewType");
            Guard.ThrowArgumentNullException(useCaseKey, "useCaseKey");

            ViewType = viewType;
            RegionKey = regionKey;
            UseCaseKey = useCaseKey;
            PartKey = partKey;
        }

        public virtual object CreateView(RegionManager manager, UseCasePart part)
        {
            Guard.ThrowArgumentNullException(manager, "manager");
            Guard.ThrowArgumentNullException(part, "part");

            // Without services no view can be resolved, so null is returned instead of throwing.
            if (manager.Services == null)
            {
                return null;
            }

            return manager.Services.GetInstance(ViewType);
        }

        /// <summary>
        /// A part is rejected first by the selector. After that, the part key must match or be
        /// null, the use case key must match, and a use case restricted to a region must name this
        /// region. For example, PartKey null, use case key "A" on both sides, RestrictToRegionKey
        /// "R2", RegionKey "R1" gives false.
        /// </summary>
        internal bool HasPart(UseCasePart part)
        {
            if (part == null)
                return false;

            if (Selector != null && !Selector.IsFor(part))
            {
                return false;
            }

            bool isMatch = (PartKey == null || KeyOperations.IsKeyEqual(part.Key, PartKey)) && part.UseCase != null && KeyOperations.IsKeyEqual(part.UseCase.Key, UseCaseKey);

            if (isMatch && part.UseCase.RestrictToRegionKey != null && !KeyOperations.IsKeyEqual(part.UseCase.RestrictToRegionKey, RegionKey))
            {
                isMatch = false;
            }

            return isMatch;
        }

        /// <summary>
        /// Compares view type and all three keys with KeyOperations; the Selector is not part of
        /// equality.
        /// </summary>
        public bool Equals(RegionView other)
        {
            if (other == null)
                return false;

            return other.ViewType == ViewType && KeyOperations.IsKeyEqual(other.RegionKey, RegionKey) && KeyOperations.IsKeyEqual(other.UseCaseKey, UseCaseKey) && KeyOperations.IsKeyEqual(other.PartKey, PartKey);
        }
    }
}
