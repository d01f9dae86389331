/*
 * Stores a boolean expansion flag for each item and keeps it in step with the expandable operator
 * of the item's root collection. A write goes to the stored value first and then to the operator.
 * InitExpanded registers items that start expanded. It also auto-expands the item being
 * initialised when the operator asks for the first item and nothing is expanded yet.
 */
namespace This.Data
{
    class ExpandableExtensiblePropertyDescriptor<T> : GetSetExtensiblePropertyDescriptor<T, bool>, IExpandableExtensiblePropertyDescriptor
    {
        public ExpandableExtensiblePropertyDescriptor(string name, bool defaultValue)
            : base(name, defaultValue)
        {
        }

        public ExpandableExtensiblePropertyDescriptor(string name, System.Func<T, bool> defaultValueGetter)
            : base(name, defaultValueGetter)
        {

        }

        protected override void SetValue(ObjectExtension<T> extension, bool value)
        {
            base.SetValue(extension, value);

            // The operator is told through SetState(item, state), which does not write back to
            // this descriptor, so the descriptor and the operator do not call each other in a
            // loop.
            var op = GetOperator(extension.Collection);
            if (null != op)
            {
                op.SetState(extension, value);
            }
        }

        bool IExpandableExtensiblePropertyDescriptor.IsExpanded(object extension)
        {
            return (bool)GetValue(extension);
        }

        void IExpandableExtensiblePropertyDescriptor.SetExpanded(object extension, bool value)
        {
            SetValue(extension, value);
        }

        void IExpandableExtensiblePropertyDescriptor.InitExpanded(object extensionx)
        {
            ObjectExtension<T> extension = (ObjectExtension<T>)extensionx;
            var o = GetOperator(extension.Collection);
            if (null == o)
            {
                return;
            }

            var isExpanded = (bool)GetValue(extension);
            if (isExpanded)
            {
                o.SetState(extension, isExpanded);
                return;
            }

            // Reached only with isExpanded false. SetValue(true) both stores the flag and
            // registers the item, so the first item initialised while nothing is expanded becomes
            // the expanded one.
            if (!isExpanded && o.AutoExpandFirstItem && !o.HasExpandedItems)
            {
                SetValue(extension, true);
            }
        }

        private ExpandableOperator GetOperator(ObjectExtensionCollection collection)
        {
            if (null == collection)
            {
                return null;
            }

            // Nested collections point to a parent collection. The operator is read from the
            // topmost one, so every level shares one set of expanded items.
            var rootCollection = GetRootCollection(collection);
            if (null == rootCollection)
            {
                return null;
            }

            return rootCollection.ExpandableOperator;
        }

        private ObjectExtensionCollection GetRootCollection(ObjectExtensionCollection collection)
        {
            if (null == collection)
            {
                return null;
            }

            if (null == collection.ParentCollection)
            {
                return collection;
            }

            // Recurses up ParentCollection until it reaches a collection that has no parent.
            return GetRootCollection(collection.ParentCollection);
        }
    }
}
