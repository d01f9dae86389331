/*
 * Builds the fluent definition for one extension property. It holds the owning extension
 * descriptor and that property's descriptor. It records dependencies on other properties of T in
 * the property descriptor, and it hands out an editor bound to the same descriptor.
 */
using System;
using System.Linq.Expressions;

namespace This.Data
{
    class DefineExtensionProperty<T, P> : IDefineExtensionProperty<T, P>
    {
        protected ExtensiblePropertyDescriptor propertyDescriptor;
        protected IObjectExtensionDescriptor extensionDescriptor;

        public DefineExtensionProperty(IObjectExtensionDescriptor extensionDescriptor, ExtensiblePropertyDescriptor propertyDescriptor)
        {
            this.propertyDescriptor = propertyDescriptor;
            this.extensionDescriptor = extensionDescriptor;
        }

        /// <summary>
        /// Null or empty names throw ArgumentException. Each accepted name is appended to the
        /// descriptor's dependency list, and a name given twice is stored twice.
        /// </summary>
        protected IDefineExtensionProperty<T, P> DependsOn(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentException("propertyName");
            }

            propertyDescriptor.AddDependsOnPropertyName(propertyName);
            return this;
        }

        public IDefineExtensionProperty<T, P> DependsOn<V>(Expression<Func<T, V>> propertyExpression)
        {
            Internal.Guard.ThrowIfWrongReflectedType(propertyExpression);
            // The property name is read from the lambda after the guard has checked the
            // expression, so callers name a property of T without using a string.
            var propertyName = Internal.PropertySupport.ExtractPropertyName(propertyExpression);
            DependsOn(propertyName);

            return this;
        }

        public IExtensionPropertyEditor<T, P> Editor()
        {
            return new ExtensionPropertyEditor<T, P>(propertyDescriptor);
        }
    }
}
