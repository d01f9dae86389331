/*
 * Configures behaviour for an existing property of T, named by propertyName. The With methods add
 * change callbacks, validators or a converter to the value behaviour that the extension descriptor
 * keeps under that name, and they return this for chaining. OverrideWith instead registers a
 * replacement descriptor with a new property type and returns a builder for it. Each instance
 * allows one override, tracked by alreadyOverride.
 */
using System;

namespace This.Data
{
    class DefineOriginProperty<T, P> : IDefineOriginProperty<T, P>, IDefineOriginProperty
    {
        private ObjectExtensionDescriptor<T> extensionDescriptor;
        private string propertyName;
        /// <summary>
        /// Set after the first successful OverrideWith; any later OverrideWith call on this
        /// instance throws InvalidOperationException.
        /// </summary>
        private bool alreadyOverride;

        public DefineOriginProperty(ObjectExtensionDescriptor<T> extensionDescriptor, string propertyName)
        {
            this.extensionDescriptor = extensionDescriptor;
            this.propertyName = propertyName;
        }

        public IDefineOriginProperty<T, P> WithNotifyPropertyChanged(Action<T, P, P> notify)
        {
            Internal.Guard.ThrowArgumentNullException(notify);

            // Callbacks accumulate, so calling this twice registers two notifications for the same
            // property.
            extensionDescriptor.GetPropertyValueBehavior(propertyName).ChangeCallbacks.Add(new PropertyNotifyChange<T, P>(notify));
            return this;
        }

        public IDefineOriginProperty<T, P> WithValidation(PropertyValidator<T, P> validator)
        {
            Internal.Guard.ThrowArgumentNullException(validator);

            // Goes into Validators, a list kept separate from the ValidatorsWithReject list filled
            // by WithValidationAndReject.
            extensionDescriptor.GetPropertyValueBehavior(propertyName).Validators.Add(validator);
            return this;
        }

        public IDefineOriginProperty<T, P> WithValidationAndReject(PropertyValidator<T, P> validator)
        {
            Internal.Guard.ThrowArgumentNullException(validator);

            extensionDescriptor.GetPropertyValueBehavior(propertyName).ValidatorsWithReject.Add(validator);
            return this;
        }

        public IDefineOriginProperty<T, P> WithConverter<TPropertyNew>(Func<P, TPropertyNew> convertAction, Func<TPropertyNew, P> convertBackAction)
        {
            Internal.Guard.ThrowArgumentNullException(convertAction);
            Internal.Guard.ThrowArgumentNullException(convertBackAction);

            // Both delegates are checked first, then they are wrapped into one converter object
            // and handled like the interface overload.
            return WithConverter<TPropertyNew>(new ValueConverter<P, TPropertyNew>(convertAction, convertBackAction));
        }

        public IDefineOriginProperty<T, P> WithConverter<TPropertyNew>(IValueConverter<P, TPropertyNew> converter)
        {
            Internal.Guard.ThrowArgumentNullException(converter);

            // Assignment rather than addition, so a later WithConverter call replaces the
            // converter set by an earlier one.
            extensionDescriptor.GetPropertyValueBehavior(propertyName).ValueConverter = new PropertyValueConverter<P, TPropertyNew>(converter);
            return this;
        }

        public IDefineExtensionProperty<T, TPropertyNew> OverrideWith<TPropertyNew>(TPropertyNew defaultValue)
        {
            // The check runs before the descriptor is built, so a rejected second override leaves
            // the extension descriptor unchanged.
            ThrowAlreayOverridden();

            OverrideExtensiblePropertyDescriptor<T, P, TPropertyNew> descriptor = new OverrideExtensiblePropertyDescriptor<T, P, TPropertyNew>(propertyName, defaultValue);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(descriptor);
            alreadyOverride = true;
            // The returned builder targets the new override descriptor, so DependsOn and Editor
            // calls on it act on the override and not on the original property.
            return new DefineExtensionProperty<T, TPropertyNew>(extensionDescriptor, descriptor);
        }

        public IDefineExtensionProperty<T, TPropertyNew> OverrideWith<TPropertyNew>(Func<T, TPropertyNew> getAction, Action<TPropertyNew> setAction)
        {
            ThrowAlreayOverridden();

            OverrideExtensiblePropertyDescriptor<T, P, TPropertyNew> descriptor = new OverrideExtensiblePropertyDescriptor<T, P, TPropertyNew>(propertyName, getAction, setAction);
            ((IObjectExtensionDescriptorInternal)extensionDescriptor).Add(descriptor);
            alreadyOverride = true;
            return new DefineExtensionProperty<T, TPropertyNew>(extensionDescriptor, descriptor);
        }

        public IDefineExtensionProperty<T, TPropertyNew> OverrideWith<TPropertyNew>(Func<T, TPropertyNew> getAction)
        {
            // Passes a null setAction on to the two-delegate overload.
            return OverrideWith<TPropertyNew>(getAction, null);
        }

        private void ThrowAlreayOverridden()
        {
            if (alreadyOverride)
            {
                // The message carries both the property name and the type T so the failing
                // definition can be identified.
                throw new InvalidOperationException(string.Format("Property '{0}' for type '{1}' already overridden.", propertyName, typeof(T)));
            }
        }
    }
}
