namespace This.Data
{
	/// <summary>
	/// Definiert einen Validierungsfehler im Validierungsvorgang.
	/// </summary>
	public class ValidationError
	{
		/// <summary>
		/// Ruft den Wert ab, der als Auslöser des Validierungsfehlers definiert wurde.
		/// </summary>
		public object AttemptedValue { get; private set; }

		/// <summary>
		/// Ruft den Fehler dieses Fehlerobjekts ab.
		/// </summary>
		public string ErrorMessage { get; private set; }

		/// <summary>
		/// Ruft den Namen des Validierungsfehlers ab, wenn der Validierungsfehler als spezifische Eigenschaft aufgetreten ist.
		/// </summary>
		public string PropertyName { get; internal set; }

		/// <summary>
		/// Erstellt eine neue Instanz der <see cref="ValidationError"/> Klasse.
		/// </summary>
		/// <param name="attemptedValue">Der Wert des Validierungsfehlers.</param>
		/// <param name="error">Der Fehler.</param>
		/// <param name="propertyName">Der Name der Eigenschaft die den Validierungsfehler hervorruft.</param>
		public ValidationError(object attemptedValue, string error, string propertyName)
			: this(attemptedValue, error)
		{
			// The property name is set after the chained constructors have set the message and
			// value.
			this.PropertyName = propertyName;
		}

		/// <summary>
		/// Erstellt eine neue Instanz der <see cref="ValidationError"/> Klasse.
		/// </summary>
		/// <param name="attemptedValue">Der Wert des Validierungsfehlers.</param>
		/// <param name="error">Der Fehler.</param>
		public ValidationError(object attemptedValue, string error)
			: this(error)
		{
			this.AttemptedValue = attemptedValue;
		}

		/// <summary>
		/// Erstellt eine neue Instanz der <see cref="ValidationError"/> Klasse.
		/// </summary>
		/// <param name="error">Der Fehler.</param>
		public ValidationError(string error)
		{
			// A null or empty message is kept and later skipped by ValidationResult.ToString.
			this.ErrorMessage = error;
		}
	}
}
