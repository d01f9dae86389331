using System;
using System.Text;
using This.Internal;

namespace This.Data
{
    /// <summary>
    /// Representa un conversor de valor para propiedades.
    /// </summary>
    /// <typeparam name="TPropertyIn">
    /// Especifica el tipo de la propiedad original.
    /// </typeparam>
    /// <typeparam name="TPropertyOut">
    /// Especifica el tipo de la propiedad resultado en esta propiedad.
    /// </typeparam>
    internal class PropertyValueConverter<TPropertyIn, TPropertyOut> : PropertyValueConverter
    {
        private IValueConverter<TPropertyIn, TPropertyOut> valueConverter;
        /// <summary>
        /// Iicializa una nueva instancia de la clase <see cref="PropertyValueConverter"/>
        /// </summary>
        /// <param name="valueConverter">Convertidor de valor.</param>
        public PropertyValueConverter(IValueConverter<TPropertyIn, TPropertyOut> valueConverter) : base(typeof(TPropertyOut))
        {
            Guard.ThrowArgumentNullException(valueConverter);
            this.valueConverter = valueConverter;
        }

        protected sealed override object OnConvertInternal(object value)
        {
            // A value that is not a TPropertyIn throws InvalidCastException; null works only when
            // TPropertyIn is a reference type or a nullable type.
            return OnConvert((TPropertyIn)value);
        }

        protected sealed override object OnConvertBackInternal(object value)
        {
            return OnConvertBack((TPropertyOut)value);
        }

        protected virtual TPropertyOut OnConvert(TPropertyIn value)
        {
            return valueConverter.Convert(value);
        }

        /// <summary>
        /// Converting back must give a value the original setter accepts, because
        /// OriginPropertyDescriptor writes it without checking.
        /// </summary>
        protected virtual TPropertyIn OnConvertBack(TPropertyOut value)
        {
            return valueConverter.ConvertBack(value);
        }
    }
}
