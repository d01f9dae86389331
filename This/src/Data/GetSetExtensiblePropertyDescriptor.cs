/*
 * Implements a writable extension property whose values are not cached. Its value lives in the
 * extension and falls back to a default, either a fixed value or one computed from the origin
 * object. When the extension descriptor has change callbacks, a write passes the new and old
 * values to each of them.
 */
using System;

namespace This.Data
{
    class GetSetExtensiblePropertyDescriptor<TComponent, TProperty> : ExtensiblePropertyDescriptor<TComponent, TProperty>
    {
        protected TProperty defaultValue;
        protected Func<TComponent, TProperty> defaultValueGetter;

        public GetSetExtensiblePropertyDescriptor(string name, TProperty defaultValue) : base(name, false, false)
        {
            this.defaultValue = defaultValue;
        }

        public GetSetExtensiblePropertyDescriptor(string name, Func<TComponent, TProperty> defaultValueGetter)
            : base(name, false, false)
        {
            this.defaultValueGetter = defaultValueGetter;
        }

        protected override TProperty GetValue(ObjectExtension<TComponent> extension, TComponent origin)
        {
            // The default is computed before GetExtensionValue is called, so a default getter runs
            // on every read, even when a value has been stored.
            return extension.GetExtensionValue(this, GetDefaultValue(origin));
        }

        protected override void SetValue(ObjectExtension<TComponent> extension, TProperty value)
        {
            ObjectExtensionDescriptor<TComponent> extensionDescriptor = extension.Descriptor;
            // With no descriptor or no callbacks, the old value is never read, which avoids an
            // extra GetValue and default computation.
            var needNotify = extensionDescriptor?.HasChangeCallbacks ?? false;
            TComponent component = extension.Origin;
            object oldValue = null;
            if (needNotify)
            {
                oldValue = GetValue(extension, component);
            }

            extension.SetExtensionValue(this, value, true);

            if (needNotify)
            {
                // The old value is read before the new one is stored, so each callback receives
                // the component, the property name, the new value and the previous one.
                extensionDescriptor.ChangeCallbacks.ForEach(c =>
                {
                    c.Notify(component, this.Name, value, oldValue);
                });
            }
        }

        protected virtual TProperty GetDefaultValue(TComponent component)
        {
            // A getter takes priority. With the getter constructor, defaultValue stays
            // default(TProperty) and is not used.
            if (null != defaultValueGetter)
            {
                return defaultValueGetter(component);
            }

            return defaultValue;
        }
    }
}
