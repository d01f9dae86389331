/*
 * Maps a boolean to a Visibility in one of four modes and can combine several booleans with And
 * for multi-bindings. A VisibilityConversionMode passed as the binding parameter overrides the
 * Mode property for that call. The multi-value path folds its inputs into one boolean and hands it
 * to the single-value Convert, so both paths choose the mode the same way. Converting back is not
 * supported in either direction.
 */
namespace This.Converter
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    using This.Data;

    /// <summary>
    ///  Converts boolean values (single or multi-binding) to a <see cref="Visibility"/> according to the selected mode.
    /// </summary>
    public class ControllableBooleanToVisibilityConverter : IValueConverter, IMultiValueConverter
    {
        /// <summary>
        /// Mode used whenever the binding parameter is not a VisibilityConversionMode.
        /// </summary>
        public VisibilityConversionMode Mode { get; set; }

        public ControllableBooleanToVisibilityConverter()
        {
            // By default false becomes Collapsed and true becomes Visible.
            this.Mode = VisibilityConversionMode.Collapsed;
        }
		
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is unboxed directly, so a null or non-boolean input throws rather than
            // falling back to a default.
            bool result = (bool)value;
            // For example, with parameter InvertedHidden and value true the result is Hidden,
            // whatever Mode says.
            VisibilityConversionMode conversionMode = parameter is VisibilityConversionMode ? (VisibilityConversionMode)parameter : this.Mode;
            switch (conversionMode)
            {
                case VisibilityConversionMode.Collapsed:
                    return result ? Visibility.Visible : Visibility.Collapsed;
                case VisibilityConversionMode.Hidden:
                    return result ? Visibility.Visible : Visibility.Hidden;
                case VisibilityConversionMode.InvertedCollapsed:
                    return result ? Visibility.Collapsed : Visibility.Visible;
                case VisibilityConversionMode.InvertedHidden:
                    return result ? Visibility.Hidden : Visibility.Visible;
                default:
                    // Reached only for a VisibilityConversionMode value outside the four named
                    // members.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        { 
            throw new NotSupportedException(); 
        }

        #region Implementation of IMultiValueConverter

        /// <summary>
        /// Example: values {true, false} fold to false, which in Collapsed mode gives Collapsed.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // DependencyProperty.UnsetValue tells the binding engine that no value was produced,
            // here for an empty array.
            if (values.Length == 0)
                return DependencyProperty.UnsetValue;

            bool res = true;
            foreach (object value in values)
            {
                // A single non-boolean entry, including null, stops the fold and also yields
                // UnsetValue.
                if (!(value is Boolean))
                    return DependencyProperty.UnsetValue;
                res &= (bool)value;
            }

            // Delegating to the single-value Convert makes the parameter override and Mode apply
            // exactly as for a plain binding.
            return Convert(res, targetType, parameter, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
