/*
 * Reports whether a bound sequence has no elements, passing the result through BooleanConverter's
 * mapping.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace This.Converter
{
    [ValueConversion(typeof(IEnumerable), typeof(bool))]
    public class IsEmptyEnumerableConverter : BooleanConverter
    {
        public IsEmptyEnumerableConverter()
        {
            // empty enumerable -> true
            this.TrueValue = true;
            this.FalseValue = false;
        }
        
        public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            var iter = value as IEnumerable;
            // Anything that is not an IEnumerable, null included, returns plain true without the
            // base mapping.
            if (iter == null)
                return true;
            // OfType skips null elements, so a sequence holding only nulls counts as empty.
            return base.Convert(!iter.OfType<object?>().Any(), targetType, parameter, culture);
        }
    }
}
