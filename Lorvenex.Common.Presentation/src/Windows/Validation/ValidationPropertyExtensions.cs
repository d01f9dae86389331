/*
 * Attaches a new PropertyValidatorAdapter to a property definition and returns its rule builder.
 * Because registration and rule building share one validator instance, rules chained onto the
 * result after registration still apply.
 */
using FluentValidation;
using This.Data;

namespace Lorvenex.Windows.Validation
{
	public static class ValidationPropertyExtensions
	{
		public static IRuleBuilderInitial<ValidatorValueHolder<P>, P> WithValidation<T, P>(this IDefineOriginProperty<T, P> self)
		{
			var validator = new PropertyValidatorAdapter<T, P>();

			self.WithValidation(validator);

			return validator.Rule();
		}

		/// <summary>
		/// This is the same as WithValidation except that it registers the adapter through
		/// WithValidationAndReject.
		/// </summary>
		public static IRuleBuilderInitial<ValidatorValueHolder<P>, P> WithValidationAndReject<T, P>(this IDefineOriginProperty<T, P> self)
		{
			var validator = new PropertyValidatorAdapter<T, P>();

			self.WithValidationAndReject(validator);

			return validator.Rule();
		}
	}
}
