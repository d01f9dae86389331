/*
 * Converts one or more bound values into a Visibility by testing whether each matches the
 * configured Value. Mode, or a VisibilityConversionMode parameter, chooses between Collapsed and
 * Hidden and whether the sense is inverted. The multi-value form combines the per-value results
 * with AND before running the single-value conversion.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace This.Converter
{
    public enum VisibilityConversionMode
    {
        Collapsed,
        Hidden,
        InvertedCollapsed,
        InvertedHidden
    }
    
    public class ControllableVisibilityConverter : IValueConverter, IMultiValueConverter
    {
        public VisibilityConversionMode Mode { get; set; }
        public object? Value { get; set; }

        public bool Invert { get; set; }

        public ControllableVisibilityConverter()
        {
            this.Mode = VisibilityConversionMode.Collapsed;
        }

        public virtual object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isVisible = GetIsVisible(value);
            // A VisibilityConversionMode passed as the converter parameter overrides Mode; any
            // other parameter falls back to Mode, and an undefined enum value throws.
            return (parameter is VisibilityConversionMode mode ? mode : this.Mode) switch
            {
                VisibilityConversionMode.Collapsed 
                    => isVisible ? Visibility.Visible : Visibility.Collapsed,
                VisibilityConversionMode.Hidden 
                    => isVisible ? Visibility.Visible : Visibility.Hidden,
                VisibilityConversionMode.InvertedCollapsed 
                    => isVisible ? Visibility.Collapsed : Visibility.Visible,
                VisibilityConversionMode.InvertedHidden 
                    => isVisible ? Visibility.Hidden : Visibility.Visible,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Returns Invert when value equals Value, with two nulls counting as equal, and the
        /// opposite otherwise. For example, Value 0 and Invert false make 0 invisible and 5
        /// visible.
        /// </summary>
        private bool GetIsVisible(object? value)
        {
            var defaultValue = this.Invert;
            if (value == null && this.Value == null)
                return defaultValue;

            if (value != null && value.Equals(this.Value))
                return defaultValue;

            if (this.Value != null && this.Value.Equals(value))
                return defaultValue;

            return !defaultValue;
        }

        public virtual object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object? Convert(object?[] values, Type targetType, object? parameter, CultureInfo culture)
        {
            // An empty array yields UnsetValue so that the binding uses its fallback.
            if (values.Length == 0)
                return DependencyProperty.UnsetValue;

            var result = true;
            foreach (var value in values)
            {
                result &= GetIsVisible(value);
            }
            // The combined bool passes through the single-value Convert, which compares it against
            // Value again before mapping it.
            return this.Convert(result, targetType, parameter, culture);
        }

        public object[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
