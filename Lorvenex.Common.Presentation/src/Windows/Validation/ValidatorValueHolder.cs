/*
 * Wraps a single value so FluentValidation rules can target it through RuleFor.
 */
namespace Lorvenex.Windows.Validation
{
	public class ValidatorValueHolder<P>
	{
		public P Value { get; set; }
	}
}
