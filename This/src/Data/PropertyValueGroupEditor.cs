/*
 * Reads and writes one extension property over the items of an ObjectExtensionCollection.
 * Subclasses supply the items and choose the descriptor for each extension. Plain items are mapped
 * to their extension through the collection first. Every bulk setter funnels into the
 * single-extension OnSetValue, so an override of that one method applies to all of them.
 */
using System.Collections.Generic;
using System.Linq;

namespace This.Data
{
    internal abstract class PropertyValueGroupEditor<T, P> : IPropertyValueGroupEditor<T, P>
    {
        protected ObjectExtensionCollection collection;

        public abstract IEnumerable<T> Items { get; }
        public abstract IEnumerable<IObjectExtension> ExtendedItems { get; }
        protected abstract ExtensiblePropertyDescriptor GetDescriptor(IObjectExtension extension);

        public PropertyValueGroupEditor(ObjectExtensionCollection collection)
        {
            this.collection = collection;
        }

        public ObjectExtensionCollection Collection { get { return collection; } }

        protected virtual P OnGetValue(IObjectExtension extension)
        {
            return (P)GetDescriptor(extension).GetValue(extension);
        }

        protected virtual void OnSetValue(IObjectExtension extension, P value)
        {
            GetDescriptor(extension).SetValue(extension, value);
        }

        protected virtual void OnSetValue(IEnumerable<IObjectExtension> items, P value)
        {
            if (items == null) return;
            // The sequence is turned into a list once before any value is set, so a lazy query is
            // not re-run while the writes happen.
            foreach (var i in items.ToList())
            {
                SetValue(i, value);
            }
        }

        public P GetValue(T item)
        {
            var extension = collection.GetObjectExtension(item);
            return OnGetValue(extension);
        }

        public P GetValue(IObjectExtension item)
        {
            return OnGetValue(item);
        }

        public void SetValue(T item, P value)
        {
            var extension = collection.GetObjectExtension(item);
            if (extension != null)
            {
                OnSetValue(extension, value);
            }
        }

        public void SetValue(IObjectExtension item, P value)
        {
            OnSetValue(item, value);
        }

        public void SetValue(IEnumerable<T> items, P value)
        {
            if (items == null) return;
            // Items the collection has no extension for are dropped rather than passed on as null.
            SetValue(items.Select((i) => collection.GetObjectExtension(i)).Where((i) => i != null), value);
        }

        public void SetValue(IEnumerable<IObjectExtension> items, P value)
        {
            OnSetValue(items, value);
        }

        /// <summary>
        /// Writes the same value to every item in ExtendedItems.
        /// </summary>
        public void SetValue(P value)
        {
            SetValue(ExtendedItems, value);
        }
    }
}
