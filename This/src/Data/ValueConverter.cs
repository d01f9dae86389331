namespace This.Data
{
	using System;

	using This.Internal;

	/// <summary>
	/// Definiert einen dynamischen Wertekonverter.
	/// </summary>
	/// <typeparam name="TInput">Der Eingabe Datentyp.</typeparam>
	/// <typeparam name="TOutput">Der Ausgabe Datentyp.</typeparam>
	internal class ValueConverter<TInput, TOutput> : IValueConverter<TInput, TOutput>
	{
		/// <summary>
		/// Both delegates are required, so Convert and ConvertBack never meet a null delegate.
		/// </summary>
		private Func<TInput, TOutput> convert;
		private Func<TOutput, TInput> convertBack;

		/// <summary>
		/// Erstellt eine neue Instanz der <see cref="ValueConverter{TInput,TOutput}"/> Klasse.
		/// </summary>
		/// <param name="convert">Die Methode wie ein Wert konvertert wird.</param>
		/// <param name="convertBack">Die Methode wie ein Wert von der Zielebene konvertert wird.</param>
		public ValueConverter(Func<TInput, TOutput> convert, Func<TOutput, TInput> convertBack)
		{
			Guard.ThrowArgumentNullException(convert);
			Guard.ThrowArgumentNullException(convertBack);

			this.convert = convert;
			this.convertBack = convertBack;
		}

		/// <inheritdoc/>
		public TOutput Convert(TInput value)
		{
			return convert(value);
		}

		/// <inheritdoc/>
		public TInput ConvertBack(TOutput value)
		{
			return convertBack(value);
		}
	}
}
