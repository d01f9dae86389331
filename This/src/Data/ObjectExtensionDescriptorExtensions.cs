using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using This.Behaviors;
using This.Internal;
using static This.Internal.PropertySupport;

namespace This.Data
{
    /// <summary>
    /// Contiene métodos de extensión para mejorar las facilidades de
    /// <see cref="ObjectExtensionDescriptor{T}"/>
    /// </summary>
    public static class ObjectExtensionDescriptorExtensions
    {
        #region Extender propiedades

        /// <summary>
        /// Extiende el tipo con una propiedad de solo lectura calculada.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <typeparam name="P">Tipo de propiedad a extener.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="name">Nombre de la propiedad a extender.</param>
        /// <param name="action">Acción a invocar para obtenr el valor de la propiedad.</param>
        public static IDefineExtensionProperty<T, P> ExtendsWithProperty<T, P>(this ObjectExtensionDescriptor<T> extensionDescriptor, string name, Func<T, P> action)
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowArgumentNullException(name);
            Guard.ThrowArgumentNullException(action);
            // The false argument disables caching, so the getter runs on every read and always
            // reflects the current state of the object.
            var property = new ReadOnlyExtensiblePropertyDescriptor<T, P>(name, action, false);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineExtensionProperty<T, P>(extensionDescriptor, property);
        }

        /// <summary>
        /// Extiende el tipo con una propiedad de solo lectura calculada.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <typeparam name="P">Tipo de propiedad a extener.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="name">Nombre de la propiedad a extender.</param>
        /// <param name="action">Acción a invocar para obtenr el valor de la propiedad.</param>
        public static IDefineExtensionProperty<T, P> ExtendsWithProperty<T, P>(this ObjectExtensionDescriptor<T> extensionDescriptor, string name, Func<IObjectExtension<T>, T, P> action)
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowArgumentNullException(name);
            Guard.ThrowArgumentNullException(action);
            // Same as the overload above, but the getter also receives the extension, so it can
            // read other extended values; no caching either.
            var property = new ReadOnlyExtensiblePropertyDescriptor<T, P>(name, action, false);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineExtensionProperty<T, P>(extensionDescriptor, property);
        }

        /// <summary>
        /// Extiende el comportamiento de la propiedad de un tipo.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <typeparam name="P">Tipo de propiedad a extener.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="name">Nombre de la propiedad a extender.</param>
        /// <param name="action">Acción a invocar para obtenr el valor de la propiedad.</param>
        /// <param name="readOnly">True si la propiedad es de solo lectura.</param>
        public static IDefineExtensionProperty<T, P> ExtendsWithProperty<T, P>(this ObjectExtensionDescriptor<T> extensionDescriptor, string name, Func<T, P> action, bool readOnly)
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowArgumentNullException(name);
            // A read-only request is delegated to the computed overload, which also rejects a null
            // action; the writable path does not check action for null.
            if (readOnly)
            {
                return extensionDescriptor.ExtendsWithProperty(name, action);
            }
            // Writable property whose initial value comes from action; later writes are stored on
            // the extension and not passed back to the object.
            var property = new GetSetExtensiblePropertyDescriptor<T, P>(name, action);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineExtensionProperty<T, P>(extensionDescriptor, property);
        }

        /// <summary>
        /// Extiende el comportamiento de la propiedad de un tipo.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <typeparam name="P">Tipo de propiedad a extener.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="name">Nombre de la propiedad a extender.</param>
        /// <param name="getter">Acción a invocar para obtenr el valor de la propiedad.</param>
        /// <param name="setter">Accion a invocar para establecer el valor de la propiedad.</param>
        public static IDefineExtensionProperty<T, P> ExtendsWithProperty<T, P, E>(this ObjectExtensionDescriptor<T> extensionDescriptor, string name, E element, Func<T, E, P> getter, Action<T, E, P> setter)
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowArgumentNullException(name);
            // Only the getter is required; a null setter is passed through unchanged.
            Guard.ThrowArgumentNullException(getter);
            // The element value is captured once here and passed to every getter and setter call,
            // so all instances share the same element.
            var property = new GetSetExtensiblePropertyDescriptor<T, P, E>(name, element, getter, setter);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineExtensionProperty<T, P>(extensionDescriptor, property);
        }

        /// <summary>
        /// Extiende el comportamiento de la propiedad de un tipo.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <typeparam name="P">Tipo de propiedad a extener.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="name">Nombre de la propiedad a extender.</param>
        /// <param name="defaultValue">Valor por defecto.</param>
        public static IDefineExtensionProperty<T, P> ExtendsWithProperty<T, P>(this ObjectExtensionDescriptor<T> extensionDescriptor, string name, P defaultValue)
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowArgumentNullException(name);
            // Stored property with no getter: every instance starts at defaultValue until it is
            // assigned.
            var property = new GetSetExtensiblePropertyDescriptor<T, P>(name, defaultValue);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineExtensionProperty<T, P>(extensionDescriptor, property);
        }

        #endregion Extender propiedades

        #region Sobreescribir propiedades originales

        public static IDefineOriginProperty<T, P> Property<T, P>(this ObjectExtensionDescriptor<T> extensionDescriptor, Expression<Func<T, P>> propertyExpression)
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowArgumentNullException(propertyExpression);
            // Rejects expressions whose property is reflected from a type other than T, so the
            // name looked up below belongs to T.
            Guard.ThrowIfWrongReflectedType(propertyExpression);
            // Get-or-create, so calling Property twice for the same member returns the same
            // definer instead of registering a duplicate.
            return extensionDescriptor.GetOrCreateDefineOriginProperty<P>(ExtractPropertyName(propertyExpression), propertyExpression);
        }

        #endregion Sobreescribir propiedades originales

        /// <summary>
        /// Extiende el comportamiento de una propiedad como un hijo.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <typeparam name="P">Tipo de propiedad a extender.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="name">Nombre de la propiedad a extender.</param>
        /// <param name="action">Acción a invocar para obtenr el valor de la propiedad.</param>
        public static IDefineCollectionExtensionProperty<T> ExtendsWithChildren<T, P>(this ObjectExtensionDescriptor<T> extensionDescriptor, string name, Func<IObjectExtension<T>, T, P> action) where P : IEnumerable<object>
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowArgumentNullException(name);
            var property = new CollectionExtensiblePropertyDescriptor<T, P>(name, action);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineCollectionExtensionProperty<T, P>(extensionDescriptor, property);
        }

        /// <summary>
        /// Extiende el comportamiento de una propiedad como un hijo.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <typeparam name="P">Tipo de propiedad a extener.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="name">Nombre de la propiedad a extender.</param>
        /// <param name="action">Acción a invocar para obtenr el valor de la propiedad.</param>
        public static IDefineCollectionExtensionProperty<T> ExtendsWithChildren<T, P>(this ObjectExtensionDescriptor<T> extensionDescriptor, string name, Func<T, P> action) where P : IEnumerable<object>
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowArgumentNullException(name);
            var property = new CollectionExtensiblePropertyDescriptor<T, P>(name, action);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineCollectionExtensionProperty<T, P>(extensionDescriptor, property);
        }

        /// <summary>
        /// Children given as a plain sequence of objects, so a getter that returns null needs no
        /// type arguments.
        /// </summary>
        public static IDefineCollectionExtensionProperty<T> ExtendsWithChildren<T>(this ObjectExtensionDescriptor<T> extensionDescriptor, string name, Func<T, IEnumerable<object>> action)
        {
            return extensionDescriptor.ExtendsWithChildren<T, IEnumerable<object>>(name, action);
        }

        /// <summary>
        /// Extiende el comportamiento de una propiedad como un hijo.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <typeparam name="P">Tipo de propiedad a extender.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="propertyExpression">Expresión que representa la propiedad a extender.</param>
        /// <param name="action">Acción a invocar para obtenr el valor de la propiedad.</param>
        public static IDefineCollectionExtensionProperty<T> ExtendsWithChildren<T, P>(this ObjectExtensionDescriptor<T> extensionDescriptor, Expression<Func<T, P>> propertyExpression, Func<T, P> action) where P : IEnumerable<object>
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowIfWrongReflectedType(propertyExpression);
            var property = new CollectionExtensiblePropertyDescriptor<T, P>(PropertySupport.ExtractPropertyName(propertyExpression), action);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).AddOriginWrapper(property);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineCollectionExtensionProperty<T, P>(extensionDescriptor, property);
        }

        /// <summary>
        /// Extiende el comportamiento de una propiedad como un hijo.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <typeparam name="P">Tipo de propiedad a extener.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="propertyExpression">Expresión que representa la propiedad a extender.</param>
        public static IDefineCollectionExtensionProperty<T> ExtendsWithChildren<T, P>(this ObjectExtensionDescriptor<T> extensionDescriptor, Expression<Func<T, P>> propertyExpression) where P : IEnumerable<object>
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowIfWrongReflectedType(propertyExpression);
            // With no getter, the values are expected to come from the object's original property
            // of the same name.
            var property = new CollectionExtensiblePropertyDescriptor<T, P>(PropertySupport.ExtractPropertyName(propertyExpression));
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).AddOriginWrapper(property);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineCollectionExtensionProperty<T, P>(extensionDescriptor, property);
        }

        /// <summary>
        /// Extiende el comportamiento de un tipo para que se puedan seleccionar
        /// los elementos.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="name">Nombre de la propiedad a extender.</param>
        /// <param name="defaultValue">Valor por defecto de si la propiedad está o no seleccionada.</param>
        public static IDefineExtensionProperty<T, bool> ExtendsAsSelectable<T>(this ObjectExtensionDescriptor<T> extensionDescriptor, string name, bool defaultValue)
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowArgumentNullException(name);
            var property = new SelectableExtensiblePropertyDescriptor<T>(name, defaultValue);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineExtensionProperty<T, bool>(extensionDescriptor, property);
        }

        /// <summary>
        /// Extiende el comportamiento de un tipo para que se puedan seleccionar
        /// los elementos.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="name">Nombre de la propiedad a extender.</param>
        /// <param name="defaultValue">Valor por defecto de si la propiedad está o no seleccionada.</param>
        public static IDefineExtensionProperty<T, bool> ExtendsAsSelectable<T>(this ObjectExtensionDescriptor<T> extensionDescriptor, string name, Func<T, bool> defaultValue)
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowArgumentNullException(name);
            var property = new SelectableExtensiblePropertyDescriptor<T>(name, defaultValue);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineExtensionProperty<T, bool>(extensionDescriptor, property);
        }

        /// <summary>
        /// Extiende el comportamiento de un tipo para que se puedan seleccionar
        /// los elementos usando el nombre predeterminado de la propiedad.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="defaultValue">Valor por defecto de si la propiedad está o no seleccionada.</param>
        public static IDefineExtensionProperty<T, bool> ExtendsAsSelectable<T>(this ObjectExtensionDescriptor<T> extensionDescriptor, Func<T, bool> defaultValue)
        {
            // "IsSelected" is the default name shared by all of the parameterless selectable
            // overloads; the bindings must use this exact name.
            return extensionDescriptor.ExtendsAsSelectable("IsSelected", defaultValue);
        }

        /// <summary>
        /// Extiende el comportamiento de un tipo para que se puedan seleccionar
        /// los elementos usando el nombre predeterminado de la propiedad.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="defaultValue">Valor por defecto de si la propiedad está o no seleccionada.</param>
        public static IDefineExtensionProperty<T, bool> ExtendsAsSelectable<T>(this ObjectExtensionDescriptor<T> extensionDescriptor, bool defaultValue)
        {
            return extensionDescriptor.ExtendsAsSelectable("IsSelected", defaultValue);
        }

        /// <summary>
        /// Extiende el comportamiento de un tipo para que se puedan seleccionar
        /// los elementos usando el nombre predeterminado de la propiedad.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        public static IDefineExtensionProperty<T, bool> ExtendsAsSelectable<T>(this ObjectExtensionDescriptor<T> extensionDescriptor)
        {
            // Items start out not selected.
            return extensionDescriptor.ExtendsAsSelectable("IsSelected", false);
        }

        /// <summary>
        /// Extiende el comportamiento de un tipo para que se puedan expandir
        /// los elementos.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="name">Nombre de la propiedad a extender.</param>
        /// <param name="defaultValue">Valor por defecto de si la propiedad está o no expandida.</param>
        public static IDefineExtensionProperty<T, bool> ExtendsAsExpandable<T>(this ObjectExtensionDescriptor<T> extensionDescriptor, string name, bool defaultValue)
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowArgumentNullException(name);
            var property = new ExpandableExtensiblePropertyDescriptor<T>(name, defaultValue);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineExtensionProperty<T, bool>(extensionDescriptor, property);
        }

        /// <summary>
        /// Extiende el comportamiento de un tipo para que se puedan expandir
        /// los elementos.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="name">Nombre de la propiedad a extender.</param>
        /// <param name="defaultValue">Valor por defecto de si la propiedad está o no expandida.</param>
        public static IDefineExtensionProperty<T, bool> ExtendsAsExpandable<T>(this ObjectExtensionDescriptor<T> extensionDescriptor, string name, Func<T, bool> defaultValue)
        {
            Guard.ThrowArgumentNullException(extensionDescriptor);
            Guard.ThrowArgumentNullException(name);
            var property = new ExpandableExtensiblePropertyDescriptor<T>(name, defaultValue);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(property);
            return new DefineExtensionProperty<T, bool>(extensionDescriptor, property);
        }

        /// <summary>
        /// Extiende el comportamiento de un tipo para que se puedan expandir
        /// los elementos usando el nombre predeterminado de la propiedad.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="defaultValue">Valor por defecto de si la propiedad está o no expandida.</param>
        public static IDefineExtensionProperty<T, bool> ExtendsAsExpandable<T>(this ObjectExtensionDescriptor<T> extensionDescriptor, bool defaultValue)
        {
            // "IsExpanded" is the default name shared by all of the expandable overloads that take
            // no name.
            return extensionDescriptor.ExtendsAsExpandable("IsExpanded", defaultValue);
        }

        /// <summary>
        /// Extiende el comportamiento de un tipo para que se puedan expandir
        /// los elementos usando el nombre predeterminado de la propiedad.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="defaultValue">Valor por defecto de si la propiedad está o no expandida.</param>
        public static IDefineExtensionProperty<T, bool> ExtendsAsExpandable<T>(this ObjectExtensionDescriptor<T> extensionDescriptor, Func<T, bool> defaultValue)
        {
            return extensionDescriptor.ExtendsAsExpandable("IsExpanded", defaultValue);
        }

        /// <summary>
        /// Extiende el comportamiento de un tipo para que se puedan expandir
        /// los elementos usando el nombre predeterminado de la propiedad.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        public static IDefineExtensionProperty<T, bool> ExtendsAsExpandable<T>(this ObjectExtensionDescriptor<T> extensionDescriptor)
        {
            // Items start out collapsed.
            return extensionDescriptor.ExtendsAsExpandable("IsExpanded", false);
        }

        #region Validaciones

        /// <summary>
        /// Añade un validador a este descriptor de extensión.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="validator">Validador a utilizar.</param>
        public static ObjectExtensionDescriptor<T> WithValidation<T>(this ObjectExtensionDescriptor<T> extensionDescriptor, IObjectValidator<T> validator)
        {
            // No null check is made here; whether a null validator is accepted depends on
            // AddValidator.
            extensionDescriptor.AddValidator(validator);
            return extensionDescriptor;
        }

        /// <summary>
        /// Añade un validador a este descriptor de extensión.
        /// </summary>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="validator">Validador a utilizar.</param>
        public static ObjectExtensionDescriptor WithValidation<T>(this ObjectExtensionDescriptor extensionDescriptor, IObjectValidator validator)
        {
            // The non-generic overload returns the non-generic descriptor, so a chain that follows
            // it loses the T typing.
            extensionDescriptor.AddValidator(validator);
            return extensionDescriptor;
        }

        #endregion Validaciones

        /// <summary>
        /// Extiende el comportamiento de descriptor añadiendo un indicador de que, si cambia el valor de la propiedad, se debe notificar.
        /// </summary>
        /// <typeparam name="T">Tipo de datos extendido.</typeparam>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="notify">Notificación a realizar.</param>
        public static ObjectExtensionDescriptor<T> WithNotifyPropertyChanged<T>(this ObjectExtensionDescriptor<T> extensionDescriptor, Action<T, string, object, object> notify)
        {
            Guard.ThrowArgumentNullException(notify);
            // The callback receives the item, the property name, the new value and the old value,
            // in that order. Callbacks on the descriptor run for every property that passes
            // through OriginPropertyDescriptor.SetValue.
            extensionDescriptor.ChangeCallbacks.Add(new PropertyNotifyChange<T, object>(notify));
            return extensionDescriptor;
        }

        /// <summary>
        /// Extiende el comportamiento de descriptor añadiendo un indicador de que, si cambia el valor de la propiedad, se debe notificar.
        /// </summary>
        /// <param name="extensionDescriptor">Descriptor de extensión. </param>
        /// <param name="notify">Notificación a realizar.</param>
        public static ObjectExtensionDescriptor WithNotifyPropertyChanged<T>(this ObjectExtensionDescriptor extensionDescriptor, Action<object, string, object, object> notify)
        {
            Guard.ThrowArgumentNullException(notify);
            // Uses object for both the item and the value, so the casts in Notify cannot fail on
            // these.
            extensionDescriptor.ChangeCallbacks.Add(new PropertyNotifyChange<object, object>(notify));
            return extensionDescriptor;
        }
    }
}
