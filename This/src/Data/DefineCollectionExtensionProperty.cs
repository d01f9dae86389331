using System.Collections.Generic;

namespace This.Data
{
    /// <summary>
    /// Returned after a children property is defined; holds the type's descriptor and the added
    /// property.
    /// </summary>
    class DefineCollectionExtensionProperty<T, P> : IDefineCollectionExtensionProperty<T> where P : IEnumerable<object>
    {
        protected CollectionExtensiblePropertyDescriptor<T, P> propertyDescriptor;
        protected IObjectExtensionDescriptor extensionDescriptor;

        public DefineCollectionExtensionProperty(IObjectExtensionDescriptor extensionDescriptor, CollectionExtensiblePropertyDescriptor<T, P> propertyDescriptor)
        {
            this.propertyDescriptor = propertyDescriptor;
            this.extensionDescriptor = extensionDescriptor;
        }
    }
}
