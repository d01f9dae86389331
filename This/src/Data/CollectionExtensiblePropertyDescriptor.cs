using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace This.Data
{
    /// <summary>
    /// Added property whose value is the collection of child extensions built from the items the
    /// getter returns, or, without a getter, from the original property of the same name. The
    /// collection is built on first use and kept on the extension as a cached value, so
    /// RefreshProperty with this name drops it and the next use builds it from the items anew. It
    /// takes its descriptors from the parent chain.
    /// </summary>
    internal class CollectionExtensiblePropertyDescriptor<T, P> : ExtensiblePropertyDescriptor<T, ObjectExtensionCollection>, ICollectionExtensiblePropertyDescriptor, IOriginPropertyDescriptor
        where P : IEnumerable<object>
    {
        private readonly Func<IObjectExtension<T>, T, P> getter;
        private PropertyDescriptor originDescriptor;

        public CollectionExtensiblePropertyDescriptor(string name, Func<IObjectExtension<T>, T, P> getter) : base(name, true, true)
        {
            this.getter = getter;
        }

        public CollectionExtensiblePropertyDescriptor(string name, Func<T, P> getter)
            : this(name, getter == null ? null : ((extension, origin) => getter(origin)))
        {
        }

        public CollectionExtensiblePropertyDescriptor(string name) : this(name, (Func<IObjectExtension<T>, T, P>)null)
        {
        }

        protected override ObjectExtensionCollection GetValue(ObjectExtension<T> extension, T origin)
        {
            return this.GetCollection(extension);
        }

        protected override void SetValue(ObjectExtension<T> extension, ObjectExtensionCollection value)
        {
            throw new NotSupportedException();
        }

        public ObjectExtensionCollection GetCollection(IObjectExtension extension)
        {
            var objectExtension = (ObjectExtension<T>)extension;

            var collection = objectExtension.GetExtensionValue<ObjectExtensionCollection>(this, null);

            if (collection == null)
            {
                collection = new ObjectExtensionCollection(objectExtension, objectExtension.Collection);
                objectExtension.SetExtensionValue(this, collection, false);
                collection.ItemsSource = this.GetItems(objectExtension, objectExtension.Origin);
            }

            return collection;
        }

        public IEnumerable<IObjectExtension> GetChildren(IObjectExtension extension)
        {
            return this.GetCollection(extension);
        }

        public void SetOriginDescriptor(PropertyDescriptor originDescriptor)
        {
            this.originDescriptor = originDescriptor;
        }

        private IEnumerable<object> GetItems(ObjectExtension<T> extension, T origin)
        {
            if (this.getter != null)
            {
                return this.getter(extension, origin);
            }

            return this.originDescriptor?.GetValue(origin) as IEnumerable<object>;
        }
    }
}
