/*
 * Validates a single property value with FluentValidation rules that callers add through Rule().
 * The value is placed in ValidatorValueHolder so the rules target its Value member. While
 * validation runs, the process-wide DisplayNameResolver is replaced so that messages name the
 * property by its DisplayAttribute name, or by the descriptor name when there is none. The
 * original resolver is restored afterwards.
 */
using FluentValidation;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using This.Data;

namespace Lorvenex.Windows.Validation
{
	public class PropertyValidatorAdapter<T, P> : PropertyValidator<T, P>
	{
		private Validator validator;

		public PropertyValidatorAdapter()
		{
			this.validator = new Validator();
		}

		public IRuleBuilderInitial<ValidatorValueHolder<P>, P> Rule()
		{
			// Each call adds another rule on Value to the same internal validator, and Validate
			// applies every rule added so far.
			return this.validator.RuleFor(i => i.Value);
		}

		public override This.Data.ValidationResult Validate(T item, P value, PropertyDescriptor propertyDescriptor)
		{
			var valueHolder = new ValidatorValueHolder<P>() { Value = value };

			var nameResolver = ValidatorOptions.Global.DisplayNameResolver;

			try
			{
				// This resolver is global to FluentValidation while it is set, not local to this
				// validator, which is why the finally block restores the previous one.
				ValidatorOptions.Global.DisplayNameResolver = (type, memberInfo, expression) =>
				{
					var d = propertyDescriptor?.Attributes[typeof(DisplayAttribute)] as DisplayAttribute;

					if(d != null && !string.IsNullOrEmpty(d.Name))
					{
						return d.Name;
					}
					return propertyDescriptor.Name;
				};

				var result = this.validator.Validate(valueHolder);

				if (result.IsValid)
				{
					return new This.Data.ValidationResult();
				}

				// Errors are reported against the property value instead of the owning item, using
				// the descriptor name rather than the display name.
				return new This.Data.ValidationResult(result.Errors.Select(e => new This.Data.ValidationError(value, e.ErrorMessage, propertyDescriptor.Name)));
			}
			finally
			{
				ValidatorOptions.Global.DisplayNameResolver = nameResolver;
			}
		}

		/// <summary>
		/// An empty concrete subclass is needed because AbstractValidator is abstract; its rules
		/// are added only through Rule().
		/// </summary>
		private class Validator : AbstractValidator<ValidatorValueHolder<P>>
		{
		}
	}
}
