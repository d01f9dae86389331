/*
 * Validates an object against its System.ComponentModel.DataAnnotations attributes and converts
 * each failure into a ValidationError for that object. An error with no member names gets a null
 * property name.
 */
using System.Collections.Generic;
using System.Linq;
using This.Data;

namespace Lorvenex.Windows.Validation
{
	public class DataAnnotationsValidator<T> : ObjectValidator<T>
	{
		public DataAnnotationsValidator()
		{
		}

		public override ValidationResult Validate(T item)
		{
			List<System.ComponentModel.DataAnnotations.ValidationResult> errorResults = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
			System.ComponentModel.DataAnnotations.ValidationContext validationContext = new System.ComponentModel.DataAnnotations.ValidationContext(item, null, null);

			// Passing true checks every validation attribute on each property, not only Required,
			// and then the object-level checks.
			if (System.ComponentModel.DataAnnotations.Validator.TryValidateObject(item, validationContext, errorResults, true))
			{
				return new ValidationResult();
			}

			return new ValidationResult(errorResults.Select(e => new ValidationError(item, e.ErrorMessage, e.MemberNames.FirstOrDefault())));
		}
	}
}
