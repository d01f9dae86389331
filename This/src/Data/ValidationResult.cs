namespace This.Data
{
	using System.Collections.Generic;
	using System.Linq;

	using This.Internal;

	/// <summary>
	/// Definiert Ergebnis einer Validierung
	/// </summary>
	public class ValidationResult
	{
		/// <summary>
		/// Ruft die Validierungsfehler ab.
		/// </summary>
		public IEnumerable<ValidationError> Errors { get; private set; }

		/// <summary>
		/// Erstellt eine neue Instanz der <see cref="ValidationResult"/> Klasse.
		/// </summary>
		/// <param name="errors">Die Liste an Validierungsfehlern.</param>
		public ValidationResult(IEnumerable<ValidationError> errors)
		{
			Guard.ThrowArgumentNullException(errors);

			// Copied to a list so later changes to the passed sequence do not alter this result.
			Errors = errors.ToList();
		}

		/// <summary>
		/// Erstellt eine neue Instanz der <see cref="ValidationResult"/> Klasse.
		/// </summary>
		/// <param name="results">Die Liste an Validierungsfehlern.</param>
		public ValidationResult(IEnumerable<ValidationResult> results)
		{
			Guard.ThrowArgumentNullException(results);
			// Flattens the errors of all given results into one list, keeping their order.
			Errors = results.SelectMany(r => r.Errors).ToList();
		}

		/// <summary>
		/// Erstellt eine neue Instanz der <see cref="ValidationResult"/> Klasse.
		/// </summary>
		public ValidationResult()
		{
			Errors = new List<ValidationError>();
		}

		/// <summary>
		/// Ruft ab ob die Validierung valide ist.
		/// </summary>
		public bool IsValid
		{
			// Null Errors counts as valid, as does an empty list.
			get { return Errors == null || !Errors.Any(); }
		}

		/// <inheritdoc/>
		public override string ToString()
		{
			if (IsValid)
				return string.Empty;

			// Messages are joined with single spaces; errors without a message add nothing.
			return string.Join(" ", Errors.Where(e => !string.IsNullOrEmpty(e.ErrorMessage)).Select(e => e.ErrorMessage));
		}
	}
}
