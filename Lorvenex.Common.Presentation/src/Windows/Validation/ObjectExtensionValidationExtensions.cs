/*
 * Adds a WithValidation overload that accepts a FluentValidation AbstractValidator, wraps it in
 * ObjectValidatorAdapter and returns the same descriptor so calls can be chained.
 */
using FluentValidation;
using This.Data;
using This.Internal;

namespace Lorvenex.Windows.Validation
{
	public static class ObjectExtensionValidationExtensions
	{
		public static ObjectExtensionDescriptor<T> WithValidation<T>(this ObjectExtensionDescriptor<T> extensionDescriptor, AbstractValidator<T> validator)
		{
			// Only the validator is checked for null here; extensionDescriptor is used without a
			// check.
			Guard.ThrowArgumentNullException(validator);

			extensionDescriptor.WithValidation(new ObjectValidatorAdapter<T>(validator));

			return extensionDescriptor;
		}
	}
}
