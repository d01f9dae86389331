/*
 * Validator base whose untyped Validate casts the object to T and calls the typed Validate.
 */
namespace This.Data
{
    public abstract class ObjectValidator<T> : IObjectValidator<T>
    {
        public abstract ValidationResult Validate(T item);

        ValidationResult IObjectValidator.Validate(object item)
        {
            return Validate((T)item);
        }
    }
}
