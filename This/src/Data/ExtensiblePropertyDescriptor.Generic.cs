/*
 * Provides the base descriptors for extension properties. They build on System.ComponentModel's
 * PropertyDescriptor, so they act as standard property descriptors on ObjectExtension<TComponent>
 * wrappers. The non-generic level keeps dependency names and a cache flag. The generic level fixes
 * the component and property types, casts the boxed arguments, and routes to typed GetValue and
 * SetValue overrides that subclasses implement with access to the wrapped origin object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace This.Data
{
    abstract class ExtensiblePropertyDescriptor : PropertyDescriptor, IExtensiblePropertyDescriptor
    {
        /// <summary>
        /// Created on the first AddDependsOnPropertyName call; while it is null, DependsOn returns
        /// false. Duplicate names are kept.
        /// </summary>
        private List<string> dependencies;
        private bool cacheValue;

        public ExtensiblePropertyDescriptor(string name, bool cacheValue) : base(name, null)
        {
            this.cacheValue = cacheValue;
        }

        public void AddDependsOnPropertyName(string propertyName)
        {
            if (null == dependencies)
            {
                dependencies = new List<string>();
            }

            dependencies.Add(propertyName);
        }

        public bool DependsOn(string name)
        {
            if (null == this.dependencies)
            {
                return false;
            }

            return this.dependencies.Contains(name);
        }

        public bool CacheValue { get { return this.cacheValue; } }
    }

    abstract class ExtensiblePropertyDescriptor<TComponent, TProperty> : ExtensiblePropertyDescriptor
    {
        private bool isReadOnly;

        protected abstract TProperty GetValue(ObjectExtension<TComponent> extension, TComponent origin);
        protected abstract void SetValue(ObjectExtension<TComponent> extension, TProperty value);

        public ExtensiblePropertyDescriptor(string name, bool isReadOnly, bool cacheValue) : base(name, cacheValue)
        {
            this.isReadOnly = isReadOnly;
        }

        public override Type ComponentType
        {
            get { return typeof(ObjectExtension<TComponent>); }
        }

        public override bool IsReadOnly
        {
            get { return this.isReadOnly; }
        }

        public override Type PropertyType
        {
            get { return typeof(TProperty); }
        }

        /// <summary>
        /// Reset is not supported: CanResetValue is false, ResetValue does nothing, and
        /// ShouldSerializeValue is also always false.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>
        /// component must be an ObjectExtension&lt;TComponent&gt;, since any other object makes the
        /// cast throw InvalidCastException. The origin read from the same wrapper is passed along
        /// to the typed override.
        /// </summary>
        public override object GetValue(object component)
        {
            var extension = (ObjectExtension<TComponent>)component;
            return GetValue(extension, GetOrigin(component));
        }

        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// A read-only descriptor throws NotSupportedException before any cast; otherwise the
        /// component and value are cast to the typed forms.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            if (IsReadOnly)
            {
                throw new NotSupportedException();
            }

            SetValue((ObjectExtension<TComponent>)component, (TProperty)value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        private TComponent GetOrigin(object extension)
        {
            return ((ObjectExtension<TComponent>)extension).Origin;
        }
    }
}
