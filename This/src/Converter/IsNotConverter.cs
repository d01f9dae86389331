namespace This.Converter
{
	using System;
	using System.Globalization;
	using System.Windows.Data;

	/// <summary>
	/// Negates a boolean in both directions; anything that is not a boolean is passed through.
	/// </summary>
	public class IsNotConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool b ? !b : value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool b ? !b : value;
		}
	}
}
