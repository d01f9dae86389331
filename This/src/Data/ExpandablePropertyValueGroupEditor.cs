/*
 * Edits expansion state on top of a generic group editor. Reads come from the expandable
 * operator's expanded lists. Writes go through SetValue, whose OnSetValue hook sends each change
 * to the item's own expandable operator with descriptor sync turned on. Expand opens an item
 * together with all its ancestors, root first; ExpandAscendants opens only the ancestors; Collapse
 * closes only the given items. Items of type T are first mapped to their extensions through the
 * collection, and items that are not found are skipped.
 */
using System.Collections.Generic;

namespace This.Data
{
    class ExpandablePropertyValueGroupEditor<T> : PropertyValueGroupEditor<T, bool>, IExpandEditor<T>
    {
        private ExpandableOperator<T> expandableOperator;

        public ExpandablePropertyValueGroupEditor(ExpandableOperator<T> notify, ObjectExtensionCollection collection)
            : base(collection)
        {
            expandableOperator = notify;
        }

        public override IEnumerable<T> Items
        {
            get
            {
                return expandableOperator.ExpandedItems;
            }
        }

        public override IEnumerable<IObjectExtension> ExtendedItems
        {
            get
            {
                return expandableOperator.ExpandedExtendedItems;
            }
        }

        public virtual void Expand(IEnumerable<T> items)
        {
            if (null == items)
            {
                return;
            }

            foreach (var item in items)
            {
                Expand(item);
            }
        }

        public virtual void ExpandAscendants(IEnumerable<T> items)
        {
            if (null == items)
            {
                return;
            }

            foreach (var item in items)
            {
                ExpandAscendants(item);
            }
        }

        public virtual void Expand(IEnumerable<IObjectExtension> extensions)
        {
            if (null == extensions)
            {
                return;
            }

            foreach (var item in extensions)
            {
                Expand(item);
            }
        }

        public virtual void ExpandAscendants(IEnumerable<IObjectExtension> extensions)
        {
            if (null == extensions)
            {
                return;
            }

            foreach (var item in extensions)
            {
                ExpandAscendants(item);
            }
        }
        

        public virtual void Expand(T item)
        {
            // When the collection holds no extension for the item, GetObjectExtension returns null
            // and nothing happens.
            var extension = this.collection.GetObjectExtension(item);
            if (null != extension)
            {
                Expand(extension);
            }
        }

        public virtual void ExpandAscendants(T item)
        {
            var extension = this.collection.GetObjectExtension(item);
            if (null != extension)
            {
                ExpandAscendants(extension);
            }
        }

        public virtual void Expand(IObjectExtension extension)
        {
            // GetParentTree yields the item, then its parent, grandparent and so on up the chain.
            // Reversing puts the root first, so each parent is expanded before its child; this
            // matters because TreeNodeAdded skips rows under a collapsed parent.
            var list = GetParentTree(extension);
            list.Reverse();

            foreach (var item in list)
            {
                SetValue(item, true);
            }
        }

        public virtual void ExpandAscendants(IObjectExtension extension)
        {
            var list = GetParentTree(extension);
            list.Reverse();

            if (list.Count > 0)
            {
                // After the reverse the item itself is last, so removing it leaves only the
                // ancestors; for a root item the list becomes empty and nothing is expanded.
                list.RemoveAt(list.Count - 1);
            }

            foreach (var item in list)
            {
                SetValue(item, true);
            }
        }

        public virtual void Collapse(IEnumerable<T> items)
        {
            // Only the given items are collapsed. Their descendants keep their own expanded state,
            // though their tree rows are removed when tree mode is on.
            SetValue(items, false);
        }

        public virtual void Collapse(IEnumerable<IObjectExtension> extensions)
        {
            SetValue(extensions, false);
        }

        public virtual void Collapse(T item)
        {
            SetValue(item, false);
        }

        public virtual void Collapse(IObjectExtension extensions)
        {
            SetValue(extensions, false);
        }

        protected override void OnSetValue(IObjectExtension extension, bool value)
        {
            // Uses the operator reached through the extension itself rather than the one passed to
            // the constructor. When there is none, writes are dropped and reads report false.
            var op = (extension as IObjectExtensionInternal).GetExpandableOperator();
            if (null != op)
            {
                // delegateToDescriptor is true so the descriptor's stored flag follows the
                // operator.
                op.SetState(extension, value, true);
            }
        }

        protected override bool OnGetValue(IObjectExtension extension)
        {
            var op = (extension as IObjectExtensionInternal).GetExpandableOperator();
            if (null == op)
            {
                return false;
            }

            return op.GetState(extension);
        }

        protected override ExtensiblePropertyDescriptor GetDescriptor(IObjectExtension extension)
        {
            return null;
        }

        private List<IObjectExtension> GetParentTree(IObjectExtension item)
        {
            List<IObjectExtension> list = new List<IObjectExtension>();

            // Climbs GetParent until it returns null, collecting every step including the starting
            // item.
            while (null != item)
            {
                list.Add(item);
                item = item.GetParent();
            }

            return list;
        }
    }
}
