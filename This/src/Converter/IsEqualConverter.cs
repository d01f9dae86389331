/*
 * Tests equality against a fixed Value or the converter parameter, or across all values of a
 * multi-binding, and maps the bool through BooleanConverter.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows;

namespace This.Converter
{
    public class IsEqualConverter: BooleanConverter
    {
        public object? Value { get; set; }

        public IsEqualConverter()
        {
            this.TrueValue = true;
            this.FalseValue = false;
        }

        public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // Value takes precedence over the parameter; when both are null, the result is whether
            // the bound value is null.
            var toBeCompared = Value ?? parameter;
            if (toBeCompared == null)
                return base.Convert(value == null, targetType, parameter, culture);

            return  base.Convert(toBeCompared.Equals(value), targetType, parameter, culture);
        }

        public override object? Convert(object?[] values, Type targetType, object? parameter, CultureInfo culture)
        {
            if (values == null)
                return DependencyProperty.UnsetValue;

            // if all values are equal return true
            var result = values.All(item => Equals(item, values.FirstOrDefault()));
            return base.Convert(result, targetType, parameter, culture);
        }
    }
}
