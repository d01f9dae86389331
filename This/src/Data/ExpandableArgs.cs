/*
 * Carries the data for an expansion change: the expanded source items and their extension
 * wrappers. The operator passes its own live lists in, so this object shows the current state
 * rather than a snapshot, and the operator hands the same instance to every notification.
 */
using System.Collections.Generic;
using System.Linq;

namespace This.Data
{
    public class ExpandableArgs<T>
    {
        private IList<T> expandedItems;
        private IList<IObjectExtension> expandedObjects;

        internal ExpandableArgs(IList<T> expandedItems, IList<IObjectExtension> expandedObjects)
        {
            this.expandedItems = expandedItems;
            this.expandedObjects = expandedObjects;
        }

        public IEnumerable<T> ExpandedItems
        {
            get { return expandedItems; }
        }

        public IEnumerable<IObjectExtension> ExpandedExtendedItems
        {
            get { return expandedObjects; }
        }

        public T ExpandedItem
        {
            get
            {
                // Returns default(T) both when nothing is expanded and when several items are, so
                // a null or zero result does not mean that nothing is expanded.
                if (expandedItems.Count != 1)
                {
                    return default(T);
                }

                return expandedItems.First();
            }
        }

        public IObjectExtension ExpandedExtendedItem
        {
            get
            {
                // Same rule as ExpandedItem: null unless exactly one extension is expanded.
                if (expandedObjects.Count != 1)
                {
                    return null;
                }

                return expandedObjects.First();
            }
        }
    }
}
