using System.ComponentModel;

namespace This.Data
{
    /// <summary>
    /// Validates a whole object.
    /// </summary>
    public interface IObjectValidator
    {
        ValidationResult Validate(object item);
    }

    /// <summary>
    /// Validates a whole object of type T.
    /// </summary>
    public interface IObjectValidator<T> : IObjectValidator
    {
        ValidationResult Validate(T item);
    }

    /// <summary>
    /// Validates the value of one property before or after it is written.
    /// </summary>
    public interface IPropertyValidator
    {
        ValidationResult Validate(object item, object value, PropertyDescriptor propertyDescriptor);
    }

    /// <summary>
    /// Validates the value of a property of type TProperty of T.
    /// </summary>
    public interface IPropertyValidator<T, TProperty> : IPropertyValidator
    {
        ValidationResult Validate(T item, TProperty value, PropertyDescriptor propertyDescriptor);
    }

    /// <summary>
    /// Told after a property value changed.
    /// </summary>
    public interface IPropertyNotifyChange
    {
        void Notify(object item, string propertyName, object valueNew, object valueOld);
    }

    /// <summary>
    /// Converts a property value to the type shown and back.
    /// </summary>
    public interface IValueConverter<TInput, TOutput>
    {
        TOutput Convert(TInput value);

        TInput ConvertBack(TOutput value);
    }
}
