/*
 * Property validator base whose untyped Validate casts the item and value, then calls the typed
 * Validate.
 */
using System.ComponentModel;

namespace This.Data
{
    public abstract class PropertyValidator<T, TProperty> : IPropertyValidator<T, TProperty>
    {
        public abstract ValidationResult Validate(T item, TProperty value, PropertyDescriptor propertyDescriptor);

        ValidationResult IPropertyValidator.Validate(object item, object value, PropertyDescriptor propertyDescriptor)
        {
            return Validate((T)item, (TProperty)value, propertyDescriptor);
        }
    }
}
