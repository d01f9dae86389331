/*
 * Adapts FluentValidation validators to the ObjectValidator base type. Both variants run the
 * validator and return an empty result when it passes; otherwise, each failure becomes a
 * ValidationError for the validated item, carrying the failure's message and property name. The
 * generic form takes a typed AbstractValidator; the non-generic form takes any IValidator for
 * plain objects.
 */
using System.Linq;
using System.ComponentModel.DataAnnotations;
using FluentValidation;
using FluentValidation.Results;
using This.Data;

namespace Lorvenex.Windows.Validation
{
	public class ObjectValidatorAdapter<T> : ObjectValidator<T>
	{
		private AbstractValidator<T> validator;

		public ObjectValidatorAdapter(AbstractValidator<T> validator)
		{
			this.validator = validator;
		}

		public override This.Data.ValidationResult Validate(T item)
		{
			var result = validator.Validate(item);

			if(result.IsValid)
			{
				return new This.Data.ValidationResult();
			}

			return new This.Data.ValidationResult(result.Errors.Select(e => new This.Data.ValidationError(item, e.ErrorMessage, e.PropertyName)));
		}
	}

	public class ObjectValidatorAdapter : ObjectValidator<object>
	{
		private IValidator validator;

		public ObjectValidatorAdapter(IValidator validator)
		{
			this.validator = validator;
		}

		public override This.Data.ValidationResult Validate(object item)
		{
			// The non-generic IValidator interface validates an IValidationContext, so the object
			// is wrapped in ValidationContext<object> before it is passed in.
			var result = validator.Validate(new ValidationContext<object>(item));

			if (result.IsValid)
			{
				return new This.Data.ValidationResult();
			}

			return new This.Data.ValidationResult(result.Errors.Select(e => new This.Data.ValidationError(item, e.ErrorMessage, e.PropertyName)));
		}
	}
}
