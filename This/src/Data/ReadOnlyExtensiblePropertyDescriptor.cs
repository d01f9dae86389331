using System;
using This.Internal;

namespace This.Data
{
    /// <summary>
    /// Representa un descriptor de propiedad de solo lectura para extensión.
    /// </summary>
    internal class ReadOnlyExtensiblePropertyDescriptor<TComponent, TProperty> : ExtensiblePropertyDescriptor<TComponent, TProperty>
    {
        private Func<TComponent, TProperty> getValueAction;
        private Func<IObjectExtension<TComponent>, TComponent, TProperty> getValueActionExtension;
        /// <summary>
        /// Inicializa una nueva instancia de la clase
        /// <see cref="ReadOnlyExtensiblePropertyDescriptor{TComponent, TProperty}"/> para extender
        /// tipos.
        /// </summary>
        /// <param name="name">Nombre de la propiedad.</param>
        /// <param name="getter">Función a invocar para obtener el valor.</param>
        /// <param name="cacheValue">Indica si se almacena en caché el valor obtenido.</param>
        public ReadOnlyExtensiblePropertyDescriptor(string name, Func<TComponent, TProperty> getter, bool cacheValue) : base(name, true, cacheValue)
        {
            Guard.ThrowArgumentNullException(getter);
            this.getValueAction = getter;
        }

        /// <summary>
        /// Inicializa una nueva instancia de la clase
        /// <see cref="ReadOnlyExtensiblePropertyDescriptor{TComponent, TProperty}"/> para extender
        /// tipos.
        /// </summary>
        /// <param name="name">Nombre de la propiedad.</param>
        /// <param name="getValueActionExtension">Función a invocar para obtener el valor.</param>
        /// <param name="cacheValue">Indica si se almacena en caché el valor obtenido.</param>
        public ReadOnlyExtensiblePropertyDescriptor(string name, Func<IObjectExtension<TComponent>, TComponent, TProperty> getValueActionExtension, bool cacheValue) : base(name, true, cacheValue)
        {
            Guard.ThrowArgumentNullException(getValueActionExtension);
            this.getValueActionExtension = getValueActionExtension;
        }

        protected override void SetValue(ObjectExtension<TComponent> extension, TProperty value)
        {
            throw new NotSupportedException();
        }

        protected override TProperty GetValue(ObjectExtension<TComponent> extension, TComponent origin)
        {
            // Cached values are stored on each extension, so every instance computes its value
            // once, on first read, and keeps it until the stored value is removed.
            if (CacheValue)
            {
                var ret = default(TProperty);
                if (!extension.HasExtensionValue<TProperty>(this))
                {
                    ret = GetValueInternal(extension, origin);
                    // The false argument is passed when storing the computed value; what it
                    // controls is defined by SetExtensionValue.
                    extension.SetExtensionValue(this, ret, false);
                }
                else
                {
                    ret = extension.GetExtensionValue(this, ret);
                }
                return ret;
            }
            return GetValueInternal(extension, origin);
        }

        private TProperty GetValueInternal(ObjectExtension<TComponent> extension, TComponent origin)
        {
            // Exactly one of the two getters is set, depending on the constructor used; both
            // constructors reject null.
            if (getValueAction != null)
            {
                return getValueAction(origin);
            }
            else
            {
                return getValueActionExtension(extension, origin);
            }
        }
    }
}
