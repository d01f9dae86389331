/*
 * Describes one extensible property whose value is read and written through delegates that receive
 * the component plus a fixed element given at construction. Reads prefer a value cached on the
 * ObjectExtension over the getter's result. Writes call the setter, cache the new value with a
 * change notification, then pass the old and new values to the descriptor's change callbacks.
 */
using System;

namespace This.Data
{
    internal class GetSetExtensiblePropertyDescriptor<TComponent, TProperty, TElement> : ExtensiblePropertyDescriptor<TComponent, TProperty>
    {
        private TElement element;

        protected Func<TComponent, TElement, TProperty> getter;

        private Action<TComponent, TElement, TProperty> setter;

        /// <summary>
        /// A null setter is passed to the base as the second argument and makes SetValue do
        /// nothing.
        /// </summary>
        public GetSetExtensiblePropertyDescriptor
        (
            string name,
            TElement element,
            Func<TComponent, TElement, TProperty> getter,
            Action<TComponent, TElement, TProperty> setter
        ) : base(name, setter == null, false)
        {
            this.element = element;
            this.getter = getter;
            this.setter = setter;
        }

        protected override TProperty GetValue(ObjectExtension<TComponent> extension, TComponent origin)
        {
            // The getter runs on every read, even when a cached value exists, because its result
            // is computed before GetExtensionValue chooses between them.
            return extension.GetExtensionValue(this, getter.Invoke(origin, this.element));
        }

        protected override void SetValue(ObjectExtension<TComponent> extension, TProperty value)
        {
            if (this.setter != null)
            {
                var descriptor = extension.Descriptor;
                var hasChangeCallbacks = descriptor?.HasChangeCallbacks ?? false;
                var origin = extension.Origin;
                object oldValue = null;

                if (hasChangeCallbacks)
                {
                    // The old value is read before the setter runs and only when callbacks exist,
                    // so it may come from the extension's cache.
                    oldValue = this.GetValue(extension, origin);
                }

                this.setter.Invoke(extension.Origin, this.element, value);
                extension.SetExtensionValue(this, value, true);

                if (hasChangeCallbacks)
                {
                    descriptor.ChangeCallbacks.ForEach(c => c.Notify(origin, this.Name, value, oldValue));
                }
            }
        }
    }
}
