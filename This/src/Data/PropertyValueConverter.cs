using System;

namespace This.Data
{
    /// <summary>
    /// Representa un conversor de valor para propiedades.
    /// </summary>
    internal abstract class PropertyValueConverter
    {
        /// <summary>
        /// Subclasses receive and return untyped values; the generic subclass casts them.
        /// </summary>
        protected abstract object OnConvertInternal(object value);

        protected abstract object OnConvertBackInternal(object value);

        #region Constructor

        /// <summary>
        /// Obtiene el tipo del valor resultado de la conversión.
        /// </summary>
        public Type PropertyType { get; private set; }

        /// <summary>
        /// Inicializa un nuevo <see cref="PropertyValueConverter"/>
        /// </summary>
        /// <param name="propertyType">Tipo del valor resultado de la conversión.</param>
        public PropertyValueConverter(Type propertyType)
        {
            // The converted type is the one OriginPropertyDescriptor reports as PropertyType.
            PropertyType = propertyType;
        }

        #endregion Constructor

        /// <summary>
        /// Convierte el valor recibido.
        /// </summary>
        /// <param name="value">Valor original.</param>
        public object Convert(object value)
        {
            return OnConvertInternal(value);
        }

        /// <summary>
        /// Convierte el valor recibido (en sentido inverso).
        /// </summary>
        /// <param name="value">Valor original.</param>
        public object ConvertBack(object value)
        {
            return OnConvertBackInternal(value);
        }
    }
}
