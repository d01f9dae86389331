namespace This.Converter
{
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	#region BooleanConverterExtension

	/// <summary>
	/// Converts boolean values into <see cref="TrueValue"/> or <see cref="FalseValue"/>.
	/// Multiple values are combined with And or Or depending on <see cref="Mode"/>.
	/// </summary>
	public class BooleanConverter : DependencyObject, IValueConverter, IMultiValueConverter
	{
		/// <summary>
		/// 	Identifies the <see cref = "TrueValue" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty TrueValueProperty =
			DependencyProperty.Register
			("TrueValue", typeof(object), typeof(BooleanConverter),
				new FrameworkPropertyMetadata(null)
					{
						AffectsMeasure = false,
						Inherits = false
					}
			);

		/// <summary>
		/// 	Identifies the <see cref = "FalseValue" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty FalseValueProperty =
			DependencyProperty.Register
			("FalseValue", typeof(object), typeof(BooleanConverter),
				new FrameworkPropertyMetadata(null)
					{
						AffectsMeasure = false,
						Inherits = false
					}
			);

		public enum ModeState
		{
			/// <summary>
			/// And is the default set in the constructor.
			/// </summary>
			Or = 1, And = 2
		}

		public BooleanConverter()
		{
			Mode = ModeState.And;
		}

		public ModeState Mode { get; set; }
		/// <summary>
		/// 	Gets or sets the value returned for true.
		/// </summary>
		public object TrueValue
		{
			get
			{
				return GetValue(TrueValueProperty);
			}
			set { SetValue(TrueValueProperty, value); }
		}

		/// <summary>
		/// 	Gets or sets the value returned for false or for values that are not boolean.
		/// </summary>
		public object FalseValue
		{
			get
			{
				return GetValue(FalseValueProperty);
			}
			set { SetValue(FalseValueProperty, value); }
		}

		/// <summary>
		/// Returns <see cref="TrueValue"/> if <paramref name="value"/> is true, otherwise <see cref="FalseValue"/>.
		/// </summary>
		public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Null and non-boolean input yield FalseValue, not an error.
			if (!(value is Boolean))
			{
				return FalseValue;
			}

			return (bool)value ? TrueValue : FalseValue;
		}

		/// <summary>
		/// Returns the value unchanged.
		/// </summary>
		public virtual object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
		{
			// Passes the value through unchanged; TrueValue and FalseValue are not mapped back.
			return value;
		}


		#region Implementation of IMultiValueConverter

		public virtual object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// A null array yields FalseValue; an empty array yields TrueValue under And and
			// FalseValue under Or.
			if (values == null)
				return FalseValue;

			switch (Mode)
			{
				case ModeState.And:
					foreach (var value in values)
					{
						// Any non-boolean value yields FalseValue at once, even in Or mode before
						// a later true is reached.
						if (!(value is Boolean))
						{
							return FalseValue;
						}

						if (!(bool)value)
						{
							return FalseValue;
						}
					}

					return TrueValue;
				case ModeState.Or:
					foreach (var value in values)
					{
						if (!(value is Boolean))
						{
							return FalseValue;
						}

						if (((bool)value))
						{
							return TrueValue;
						}
					}

					return FalseValue;
			}

			return FalseValue;
		}

		public virtual object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
	#endregion
}
