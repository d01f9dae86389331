/*
 * Gives typed access to one extension property. Each call goes straight to the property
 * descriptor, either on a given extension or on the extension that the collection holds for a
 * source item.
 */
namespace This.Data
{
    class ExtensionPropertyEditor<T, P> : IExtensionPropertyEditor<T, P>
    {
        protected ExtensiblePropertyDescriptor propertyDescriptor;

        public ExtensionPropertyEditor(ExtensiblePropertyDescriptor propertyDescriptor)
        {
            this.propertyDescriptor = propertyDescriptor;
        }

        public bool IsReadOnly { get { return propertyDescriptor.IsReadOnly; } }

        public P GetValue(IObjectExtension extension)
        {
            // The boxed result is cast to P, so a descriptor of another property type throws
            // InvalidCastException here.
            return (P)propertyDescriptor.GetValue(extension);
        }

        public void SetValue(IObjectExtension extension, P value)
        {
            propertyDescriptor.SetValue(extension, value);
        }

        public P GetValue(ObjectExtensionCollection collection, T item)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            IObjectExtension extension = collection.GetObjectExtension(item);
            if (null == extension)
            {
                // An item the collection does not know is reported as IndexOutOfRangeException,
                // both when reading and when writing.
                throw new System.IndexOutOfRangeException();
            }

            return GetValue(extension);
        }

        public void SetValue(ObjectExtensionCollection collection, T item, P value)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            IObjectExtension extension = collection.GetObjectExtension(item);
            if (null == extension)
            {
                throw new System.IndexOutOfRangeException();
            }

            SetValue(extension, value);
        }
    }
}
