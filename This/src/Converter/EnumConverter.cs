/*
 * Binds a property of enum type T to a set of toggles. It reports whether the bound value equals
 * the converter parameter and, on the way back, writes the parameter's member when the toggle
 * turns on.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace This.Converter
{
    public class EnumConverter<T> : IValueConverter
    {
        public virtual object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (parameter == null || value == null)
                return false;

            return value.Equals(parameter);
        }

        public virtual object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (parameter == null || value == null)
                return default(T);

            var result = (bool)value;
            foreach (var enumValue in Enum.GetValues(typeof(T)))
            {
                // Unchecking a button leaves the bound property to the button that is checked.
                if (enumValue.Equals(parameter) && result)
                    return enumValue;
            }
            // A false value, or a parameter that matches no member by Equals, leaves the source
            // unchanged.
            return Binding.DoNothing;
        }
    }
}
