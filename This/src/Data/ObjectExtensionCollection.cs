/*
 * Wraps source objects in IObjectExtension items and arranges them in nested collections that form
 * a tree. To build a wrapper, a collection finds the descriptor registered for the item's runtime
 * type, and if it has none it asks each collection up its ParentCollection chain. Filtering,
 * sorting and expansion are read from the root collection, so the root's operators govern every
 * nested level. Adding, removing or refreshing items keeps the root's expandable operator and the
 * owning extension's has-children flag in step. Lookup happens when an item is created, so an item
 * created before its descriptor is registered gets no descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using This.Data;
using This.Internal;

namespace This.Data
{
    /// <summary>
    /// Représent collection for object extension.
    /// </summary>
    public class ObjectExtensionCollection : TransformedCollection<object, IObjectExtension>
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="ObjectExtensionCollection"/> class.
        /// </summary>
        public ObjectExtensionCollection()
        {

        }

        /// <summary>
        /// Gets tree 
        /// </summary>
        public TreeNodeCollection Tree
        {
            // Reads this collection's own ExpandableOperator, not the root's, so a nested
            // collection returns null unless one was set on it directly; it also returns null
            // whenever tree-node generation is off.
            get
            {
                if(ExpandableOperator?.GenerateTreeNodes ?? false)
                {
                    return ExpandableOperator.TreeNodes;
                }
                return null;
            }
        }

        /// <summary>
        /// Used for the collections owned by an extension: parent is that extension, whose
        /// has-children flag this collection keeps updated, and parentCollection links to the
        /// enclosing level for descriptor fallback and root lookup.
        /// </summary>
        internal ObjectExtensionCollection(IObjectExtension parent, ObjectExtensionCollection parentCollection)
        {
            Parent = parent;
            ParentCollection = parentCollection;
        }

        /// <summary>
        /// Null only on the root; GetRootCollection follows this link until it reaches null.
        /// </summary>
        internal ObjectExtensionCollection ParentCollection
        {
            get;
        }

        internal SelectionOperator SelectionOperator
        {
            get;
            set;
        }

        internal ExpandableOperator ExpandableOperator
        {
            get;
            set;
        }

        internal IObjectExtension Parent
        {
            get;
            set;
        }

        #region Implementation

        private FilterOperator filterOperator;
        private SortOperator sortOperator;

        internal FilterOperator FilterOperator
        {
            get { return this.filterOperator; }
            // The new operator is stored through SetProperty and the items are then refreshed;
            // filtering reads only the root's operator, so setting this on a nested collection
            // does not change what that collection filters.
            set
            {
                this.SetProperty(value, ref this.filterOperator, () => this.FilterOperator);
                this.Refresh();
            }
        }

        internal SortOperator SortOperator
        {
            get { return this.sortOperator; }
            // Stored and followed by a refresh; as with the filter, only the root's operator takes
            // part in sorting.
            set
            {
                this.SetProperty(value, ref this.sortOperator, () => this.SortOperator);
                this.Refresh();
            }
        }

        protected override bool HasFilter
        {
            // True at every nested level whenever the root has a filter operator.
            get { return this.GetFilterOperator() != null; }
        }

        protected override bool FilterPredicate(IObjectExtension item)
        {
            var filter = this.GetFilterOperator();
            if (filter is null)
            {
                return true;
            }

            return filter.Filter(item);
        }

        protected override bool HasSort
        {
            get
            {
                SortOperator sortOperator = this.GetSortOperator();

                // Sorting is active only while the root has a sort operator and its CanSort check
                // passes at that moment.
                return (sortOperator is not null) && sortOperator.CanSort();
            }
        }

        protected override int SortPredicate(IObjectExtension item1, IObjectExtension item2)
        {
            SortOperator sortOperator = this.GetSortOperator();

            // Repeats the HasSort test, so a sort requested while CanSort is false treats every
            // pair as equal.
            if (sortOperator is null || (false == sortOperator.CanSort()))
            {
                return 0;
            }

            return sortOperator.Compare(item1, item2);
        }

        /// <summary>
        /// Retrieve collection item where source item matches.
        /// </summary>
        public IObjectExtension GetObjectExtension(object sourceItem)
        {
            if (null == sourceItem)
            {
                return null;
            }

            // Depth-first search: each top-level extension is tested, then the collections beneath
            // it, so the first match in enumeration order wins.
            foreach (IObjectExtension obj in this)
            {
                IObjectExtension result = this.GetObjectExtension(obj, sourceItem);
                if (result is not null)
                {
                    return result;
                }
            }

            return null;
        }

        internal IObjectExtension GetObjectExtension(IObjectExtension extension, object sourceItem)
        {
            if ((extension is null) || (sourceItem is null))
            {
                return null;
            }

            // Matches by the source object's Equals, so an equal but distinct object also matches.
            if (sourceItem.Equals(extension.GetSourceItem()))
            {
                return extension;
            }

            // Each collection-valued extensible property yields the nested collection for this
            // extension, and the public overload recurses into it, so the search covers the whole
            // subtree.
            foreach (ICollectionExtensiblePropertyDescriptor descriptor in ((IObjectExtensionDescriptorInternal)extension.GetDescriptor()).GetExtensibleDescriptors().OfType<ICollectionExtensiblePropertyDescriptor>())
            {
                ObjectExtensionCollection collection = descriptor.GetCollection(extension);
                if(collection is not null)
                {
                    IObjectExtension result = collection.GetObjectExtension(sourceItem);
                    if(result is not null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Keyed by component type; FindFactory matches entries by assignability, so one entry can
        /// serve derived types and implementers of an interface.
        /// </summary>
        private readonly Dictionary<Type, IObjectExtensionDescriptorInternal> descriptors = new Dictionary<Type, IObjectExtensionDescriptorInternal>();

        internal ObjectExtensionDescriptor<T> GetOrCreateDescriptor<T>()
        {
            // Creates and stores a plain descriptor for T on the first request; later calls return
            // the same instance. A stored ObjectExtensionDescriptor<T, U> also passes the cast
            // below, since it derives from ObjectExtensionDescriptor<T>.
            if (false == this.descriptors.TryGetValue(typeof(T), out var value))
            {
                value = new ObjectExtensionDescriptor<T>();
                this.descriptors[typeof(T)] = value;
            }

            return (ObjectExtensionDescriptor<T>)value;
        }

        internal ObjectExtensionDescriptor<T, U> GetOrCreateDescriptor<T, U>() where U : ObjectExtension<T>, new()
        {
            if (false == this.descriptors.TryGetValue(typeof(T), out var value))
            {
                value = new ObjectExtensionDescriptor<T, U>();
                this.descriptors[typeof(T)] = value;
            }

            // An existing descriptor for T made with another extension class, or made as a plain
            // one, cannot serve this request, so an exception is thrown instead of replacing it.
            if (value is not ObjectExtensionDescriptor<T, U> retVal)
            {
                throw new IndexOutOfRangeException($"ObjectExtensionDescriptor for type '{typeof(T)}' already exists.");
            }

            return retVal;
        }

        internal void SetDescriptor(IObjectExtensionDescriptorInternal descriptor)
        {
            Guard.ThrowArgumentNullException(descriptor);
            Guard.ThrowArgumentNullException(descriptor.GetComponentType());
            // Replaces any descriptor already stored for the same component type.
            this.descriptors[descriptor.GetComponentType()] = descriptor;
        }

        protected override void DoRefreshProperty(IObjectExtension translated, string name)
        {
            if (translated is not null)
            {
                translated.RefreshProperty(name);
            }
        }

        protected override void DoRefreshProperties(IObjectExtension translated)
        {
            if (translated is not null)
            {
                translated.RefreshProperties();
            }
        }

        protected override IObjectExtension OnCreateTransformedObject(object item)
        {
            if (item is null)
            {
                return null;
            }

            // Passes this collection as the container so the new extension is attached here even
            // when an ancestor's descriptor builds it.
            return this.OnCreateTransformedObject(item, this);
        }

        protected override object GetSourceObject(IObjectExtension item)
        {
            if (item is null)
            {
                return null;
            }
            return item.GetSourceItem();
        }

        protected override IEnumerable<ITransformedCollection> GetChildrenCollections(IObjectExtension item)
        {
            if (item is null)
            {
                return null;
            }
            return item.GetChildrenCollections();
        }

        protected override void OnItemAdding(IObjectExtension item)
        {
            base.OnItemAdding(item);

            // After the base step, tells the root's expandable operator that a node was added
            // under Parent, then recomputes Parent's has-children flag from the current Count.
            if (item is IObjectExtensionInternal extension)
            {
                var manager = extension.GetExpandableOperator();
                if (manager is not null)
                {
                    manager.TreeNodeAdded(this.Parent, item, this);
                }

                if(this.Parent is not null)
                {
                    ((IObjectExtensionInternal)this.Parent).UpdateHasChildren(this.Count > 0);
                }
            }
        }

        protected override void OnItemAdded(IObjectExtension item)
        {
            if(item is IObjectExtensionInternal extension)
            {
                extension.ForceChildren();
            }
        }

        protected override void OnItemRemoving(IObjectExtension item)
        {
            base.OnItemRemoving(item);

            // Same sequence as adding: the base step first, then the tree-node removal notice and
            // the has-children update.
            if (item is IObjectExtensionInternal extension)
            {
                var manager = extension.GetExpandableOperator();
                if (manager is not null)
                {
                    manager.TreeNodeRemoved(this.Parent, item, this);
                }

                if (this.Parent is not null)
                {
                    ((IObjectExtensionInternal)this.Parent).UpdateHasChildren(this.Count > 0);
                }
            }
        }

        protected override void OnRefreshed()
        {
            base.OnRefreshed();

            // Each item's own child collection is refreshed in turn, so a refresh cascades down
            // the whole tree before Parent's flag is recomputed from the new Count.
            foreach(IObjectExtension item in this)
            {
                if(item is IObjectExtensionInternal iem)
                {
                    iem.RefreshChildrenCollection();
                }
            }

            if(this.Parent is not null)
            {
                ((IObjectExtensionInternal)this.Parent).UpdateHasChildren(this.Count > 0);
            }
        }

        protected override void OnRefreshSource()
        {
            var manager = this.GetExpandableOperator();

            // Only the root resets the expandable operator, and it does so before the base refresh
            // rebuilds the items; nested collections share the root's operator and leave it alone.
            if ((this.GetRootCollection() == this) && (manager is not null))
            {
                manager.Reset();
            }

            base.OnRefreshSource();
        }

        private IObjectExtensionDescriptorInternal FindFactory(object item)
        {
            if (item is null)
            {
                return null;
            }

            return this.FindFactory(item.GetType());
        }

        private IObjectExtensionDescriptorInternal FindFactory(Type type)
        {
            if (type == null)
            {
                return null;
            }

            // Returns the first entry, in the dictionary's enumeration order, whose key is the
            // item's type or a base type or interface of it; entries with a null key are skipped.
            foreach (var item in this.descriptors)
            {
                if (item.Key == null)
                {
                    continue;
                }
                if (item.Key.IsAssignableFrom(type))
                {
                    return item.Value;
                }
            }

            return null;
        }

        private IObjectExtension OnCreateTransformedObject(object item, ObjectExtensionCollection container)
        {
            if ((item is null) || (container is null))
            {
                return null;
            }

            // With no fitting descriptor here, the request moves up the parent chain with the
            // original container. Example: a nested collection with no descriptors, under a root
            // set up with ForType<Foo>(), receives a Foo; FindFactory returns null, the root's
            // descriptor builds the extension, and the extension's Collection is the nested
            // collection. If no level fits, null is returned.
            var descriptor = this.FindFactory(item);
            if (descriptor is null)
            {
                return this.ParentCollection?.OnCreateTransformedObject(item, container);
            }

            return descriptor.CreateObjectExtension(item, container);
        }

        private FilterOperator GetFilterOperator()
        {
            // Filter, sort and expandable operators are all taken from the root, so every nested
            // level shares them.
            var collection = this.GetRootCollection();
            return collection?.FilterOperator;
        }

        private SortOperator GetSortOperator()
        {
            var collection = this.GetRootCollection();
            return collection?.SortOperator;
        }

        private ExpandableOperator GetExpandableOperator()
        {
            var collection = this.GetRootCollection();
            return collection?.ExpandableOperator;
        }

        private ObjectExtensionCollection GetRootCollection()
        {
            return this.GetRootCollection(this);
        }

        private ObjectExtensionCollection GetRootCollection(ObjectExtensionCollection collection)
        {
            // Follows ParentCollection recursively: for grandchild, child and root it returns the
            // root, and a collection without a parent returns itself.
            if (collection?.ParentCollection is null)
            {
                return collection;
            }

            return this.GetRootCollection(collection.ParentCollection);
        }


        #endregion Implementation
    }
}
