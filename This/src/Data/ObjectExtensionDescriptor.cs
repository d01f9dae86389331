/*
 * Describes how objects of one component type are wrapped as extensions and which properties those
 * extensions expose. Definitions such as extensible properties, origin wrappers and value
 * behaviours are collected first. The first metadata query calls Freeze, which caches
 * TypeDescriptor data once and builds a read-only property collection that merges the type's own
 * properties with the extensible ones; after that, adding extensible properties, origin wrappers
 * or new value behaviours throws. CreateObjectExtension builds the wrapper, either a plain
 * ObjectExtension<T> or, in the two-parameter form, an instance of class C, and attaches it to a
 * collection when one is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

using This.Internal;

namespace This.Data
{
    /// <summary>
    /// Represents an <see cref="ObjectExtensionDescriptor{T}"/> that represents specific business logic for a particular type.
    /// </summary>
    /// <typeparam name="T">Type provided.</typeparam>
    /// <typeparam name="C">Class <see cref="ObjectExtension{T}"/>.</typeparam>
    public class ObjectExtensionDescriptor<T, C> : ObjectExtensionDescriptor<T> where C : ObjectExtension<T>, new()
    {
        /// <summary>
        /// Overrides the base factory: C is created through its parameterless constructor and then
        /// bound to this descriptor and the origin by Construct.
        /// </summary>
        internal override ObjectExtension<T> CreateObjectExtension(T origin, ObjectExtensionCollection collection)
        {
            Guard.ThrowArgumentNullException(origin);

            var extension = new C();
            extension.Construct(this, origin);

            // A null collection, as from the public CreateObjectExtension(T), leaves the extension
            // without a container.
            if (collection is not null)
            {
                extension.Collection = collection;
            }

            return extension;
        }
    }

    /// <summary>
    /// Represents an <see cref="ObjectExtensionDescriptor{T}"/> that represents specific business logic for a particular type.
    /// </summary>
    public class ObjectExtensionDescriptor : ObjectExtensionDescriptor<object>
    {
        /// <summary>
        /// Fixes T to object while keeping an arbitrary component type, so metadata describes
        /// componentType while the cast to T in CreateObjectExtension accepts any object.
        /// </summary>
        public ObjectExtensionDescriptor(Type componentType) : base(componentType)
        {
        }
    }

    /// <summary>
    /// Represents an <see cref="ObjectExtensionDescriptor{T}"/> that represents specific business logic for a particular type.
    /// </summary>
    public class ObjectExtensionDescriptor<T> : IObjectExtensionDescriptorInternal, IObjectExtensionDescriptor
    {
        /// <summary>
        /// Every definition store is allocated here so later definition calls can add to it
        /// directly; only the change-callback list is created lazily.
        /// </summary>
        protected ObjectExtensionDescriptor(Type componentType)
        {
            Guard.ThrowArgumentNullException(componentType);

            this.ComponentType = componentType;

            this.propertyValueBehaviors = new Dictionary<string, PropertyValueBehavior>();
            this.originDefinitions = new Dictionary<string, IDefineOriginProperty>();
            this.extensionProperties = new List<ExtensiblePropertyDescriptor>();
            this.originWrapperDescriptors = new List<PropertyDescriptor>();
            this.Validators = new List<IObjectValidator>();
        }

        /// <summary>
        /// Initialise a new instance of the <see cref="ObjectExtensionDescriptor{T}"/>.
        /// </summary>
        public ObjectExtensionDescriptor() 
            : this(typeof(T))
        {
        }

        /// <summary>
        /// Transforms an object in the extension.
        /// </summary>
        /// <param name="origin">Source object.</param>
        /// <returns>ObjectExtension</returns>
        public ObjectExtension<T> CreateObjectExtension(T origin)
        {
            Guard.ThrowArgumentNullException(origin);

            // Passes no collection, so the extension stays unattached until a collection assigns
            // it.
            return this.CreateObjectExtension(origin, null);
        }

        // Properties

        public Type ComponentType { get; private set; }

        /// <summary>
        /// Filled through AddValidator, which has no freeze check.
        /// </summary>
        internal List<IObjectValidator> Validators { get; private set; }

        // Methods

        /// <summary>
        /// Force completion of definitions
        /// </summary>
        public void Freeze()
        {
            // Runs only once, so the cached metadata reflects the definitions present at the first
            // call.
            if (this.isFreeze == true)
            {
                return;
            }

            this.className = this.ComponentType.FullName;
            this.componentName = this.ComponentType.Name;

            this.attributes = TypeDescriptor.GetAttributes(this.ComponentType);
            this.converter = TypeDescriptor.GetConverter(this.ComponentType);
            this.defaultEvent = TypeDescriptor.GetDefaultEvent(this.ComponentType);
            this.defaultProperty = TypeDescriptor.GetDefaultProperty(this.ComponentType);
            this.events = TypeDescriptor.GetEvents(this.ComponentType);
            // The true argument makes the collection read-only. Get merges the type's properties
            // with the extensible ones and calls GetPropertyValueBehavior for properties that have
            // no origin wrapper.
            this.properties = new PropertyDescriptorCollection(this.Get(TypeDescriptor.GetProperties(this.ComponentType)), true);

            // Set only after the property list is built, because GetPropertyValueBehavior, called
            // while building it, throws once this flag is true.
            this.isFreeze = true;
        }

        // IObjectExtensionDescriptorInternal

        void IObjectExtensionDescriptorInternal.Freeze()
        {
            this.Freeze();
        }

        IExpandableExtensiblePropertyDescriptor IObjectExtensionDescriptorInternal.ExpandablePropertyDescriptor 
            => this.expandableDescriptor;

        ISelectableExtensiblePropertyDescriptor IObjectExtensionDescriptorInternal.SelectablePropertyDescriptor 
            => this.selectableDescriptor;

        IEnumerable<ExtensiblePropertyDescriptor> IObjectExtensionDescriptorInternal.GetExtensibleDescriptors()
        {
            return this.extensionProperties;
        }

        AttributeCollection IObjectExtensionDescriptorInternal.GetAttributes()
        {
            // Every cached getter freezes first, so the first metadata query from anywhere ends
            // the definition phase.
            this.Freeze();
            return this.attributes;
        }

        string IObjectExtensionDescriptorInternal.GetClassName()
        {
            this.Freeze();
            return this.className;
        }

        string IObjectExtensionDescriptorInternal.GetComponentName()
        {
            this.Freeze();
            return this.componentName;
        }

        TypeConverter IObjectExtensionDescriptorInternal.GetConverter()
        {
            this.Freeze();
            return this.converter;
        }

        EventDescriptor IObjectExtensionDescriptorInternal.GetDefaultEvent()
        {
            this.Freeze();
            return this.defaultEvent;
        }

        PropertyDescriptor IObjectExtensionDescriptorInternal.GetDefaultProperty()
        {
            this.Freeze();
            return this.defaultProperty;
        }

        object IObjectExtensionDescriptorInternal.GetEditor(Type editorBaseType)
        {
            // Editors and attribute-filtered events are fetched from TypeDescriptor on each call,
            // without freezing or caching.
            return TypeDescriptor.GetEditor(this.ComponentType, editorBaseType, true);
        }

        EventDescriptorCollection IObjectExtensionDescriptorInternal.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this.ComponentType, attributes, true);
        }

        EventDescriptorCollection IObjectExtensionDescriptorInternal.GetEvents()
        {
            this.Freeze();
            return this.events;
        }

        PropertyDescriptorCollection IObjectExtensionDescriptorInternal.GetProperties(Attribute[] attributes)
        {
            this.Freeze();

            return this.properties;
        }

        PropertyDescriptorCollection IObjectExtensionDescriptorInternal.GetProperties()
        {
            this.Freeze();

            return this.properties;
        }

        IEnumerable<ExtensiblePropertyDescriptor> IObjectExtensionDescriptorInternal.GetDependencies(string propertyName)
        {
            // Lazy iterator: nothing, including Freeze, runs until enumeration starts, and a null
            // or empty name yields nothing; otherwise it yields, in definition order, each
            // extensible property whose DependsOn reports the name.
            if (string.IsNullOrEmpty(propertyName))
            {
                yield break;
            }

            this.Freeze();

            foreach (ExtensiblePropertyDescriptor item in this.extensionProperties)
            {
                if (item.DependsOn(propertyName) == false)
                {
                    continue;
                }
                yield return item;
            }
        }

        IObjectExtension IObjectExtensionDescriptorInternal.CreateObjectExtension(object origin, ObjectExtensionCollection collection)
        {
            Internal.Guard.ThrowArgumentNullException(origin);

            // The cast throws InvalidCastException when origin is not a T.
            return this.CreateObjectExtension((T)origin, collection);
        }

        Type IObjectExtensionDescriptor.GetComponentType()
        {
            return this.ComponentType;
        }

        void IObjectExtensionDescriptorInternal.AddOriginWrapper(PropertyDescriptor descriptor)
        {            
            Guard.ThrowArgumentNullException(descriptor);

            // Origin wrappers are matched by name when Freeze builds the property list, so they
            // have to be added before that.
            this.ThrowFreeze();

            this.originWrapperDescriptors.Add(descriptor);
        }

        IEnumerable<IOriginPropertyDescriptorSource> IObjectExtensionDescriptor.GetOriginDescriptors()
        {
            this.Freeze();

            // Narrows the frozen property collection to the entries that implement
            // IOriginPropertyDescriptorSource.
            return this.properties.OfType<IOriginPropertyDescriptorSource>();
        }

        IObjectExtension IObjectExtensionDescriptor.CreateObjectExtension(object origin)
        {
            return this.CreateObjectExtension((T)origin);
        }

        // Implementation

        private bool isFreeze = false;

        private AttributeCollection attributes;
        private string className;
        private string componentName;
        private TypeConverter converter;
        private EventDescriptor defaultEvent;
        private PropertyDescriptor defaultProperty;
        private EventDescriptorCollection events;
        private PropertyDescriptorCollection properties;

        private List<ExtensiblePropertyDescriptor> extensionProperties;
        private List<PropertyDescriptor> originWrapperDescriptors;

        /// <summary>
        /// Created on first access through ChangeCallbacks; HasChangeCallbacks tests it without
        /// allocating.
        /// </summary>
        private List<IPropertyNotifyChange> changeCallbacks;
        private ISelectableExtensiblePropertyDescriptor selectableDescriptor;
        private IExpandableExtensiblePropertyDescriptor expandableDescriptor;
        
        /// <summary>
        /// Keyed by property name; GetOrCreateDefineOriginProperty returns the stored definition
        /// for a repeated name.
        /// </summary>
        internal Dictionary<string, IDefineOriginProperty> originDefinitions;
        private Dictionary<string, PropertyValueBehavior> propertyValueBehaviors;

        internal PropertyValueBehavior GetPropertyValueBehavior(string name)
        {
            Guard.ThrowArgumentNullException(name);

            this.ThrowFreeze();

            PropertyValueBehavior behavior = null;
            // Creates and stores the behaviour the first time a name is seen, so later calls with
            // that name share one instance. After freezing this throws, except when reached from
            // inside Freeze, which runs before the flag is set.
            if (this.propertyValueBehaviors.TryGetValue(name, out behavior) == false)
            {
                behavior = new PropertyValueBehavior();
                this.propertyValueBehaviors[name] = behavior;
            }

            return behavior;
        }

        internal List<IPropertyNotifyChange> ChangeCallbacks
        {
            get
            {
                if(this.changeCallbacks is null)
                {
                    this.changeCallbacks = new List<IPropertyNotifyChange>();
                }
                
                return this.changeCallbacks;                
            }
        }

        internal bool HasChangeCallbacks
        {
            get => this.changeCallbacks is not null;
        }

        void IObjectExtensionDescriptorInternal.Add(ExtensiblePropertyDescriptor descriptor)
        {
            Guard.ThrowArgumentNullException(descriptor);

            this.ThrowFreeze();

            this.extensionProperties.Add(descriptor);

            // At most one selectable and one expandable descriptor are accepted per type; a second
            // of either kind throws ArgumentException, and a descriptor implementing both
            // interfaces fills both slots.
            if (descriptor is ISelectableExtensiblePropertyDescriptor)
            {
                if(this.selectableDescriptor is not null)
                {
                    throw new ArgumentException("Selectable already defined.");
                }

                this.selectableDescriptor = (ISelectableExtensiblePropertyDescriptor)descriptor;
            }

            if(descriptor is IExpandableExtensiblePropertyDescriptor)
            {
                if(this.expandableDescriptor is not null)
                {
                    throw new ArgumentException("Expandable already defined.");
                }

                this.expandableDescriptor = (IExpandableExtensiblePropertyDescriptor)descriptor;
            }
        }

        internal IDefineOriginProperty<T, P> GetOrCreateDefineOriginProperty<P>(string name, Expression<Func<T, P>> expression)
        {
            IDefineOriginProperty getter = null;
            // Keyed by name only: a second request for the same name returns the first definition,
            // and the cast below throws if that definition was made for another property type P.
            if (false == this.originDefinitions.TryGetValue(name, out getter))
            {
                getter = new DefineOriginProperty<T, P>(this, name);
                this.originDefinitions[name] = getter;
            }

            return (IDefineOriginProperty<T, P>)getter;
        }

        internal virtual ObjectExtension<T> CreateObjectExtension(T origin, ObjectExtensionCollection collection)
        {
            Guard.ThrowArgumentNullException(origin);

            // The plain factory; the two-parameter descriptor overrides it to build its own class.
            var extension = new ObjectExtension<T>(this, origin);

            if (collection is not null)
            {
                extension.Collection = collection;
            }

            return extension;
        }

        internal void AddValidator(IObjectValidator validator)
        {
            Guard.ThrowArgumentNullException(validator);

            this.Validators.Add(validator);
        }

        private PropertyDescriptor[] Get(PropertyDescriptorCollection props)
        {
            List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor desc in props)
            {
                descriptors.Add(desc);
            }

            // Each override descriptor removes the type's property of the same name, which must
            // exist or InvalidOperationException is thrown; the override itself returns with the
            // other extensible properties at the end.
            foreach (IOverrideExtensiblePropertyDescriptor desc in this.extensionProperties.OfType<IOverrideExtensiblePropertyDescriptor>().ToList())
            {
                var originalDescriptor = descriptors.FirstOrDefault(o => o.Name == desc.Name);
                if (originalDescriptor is null)
                {
                    throw new System.InvalidOperationException(string.Format("Property '{0}' not found in '{1}' for override.", desc.Name, this.ComponentType));
                }
                descriptors.Remove(originalDescriptor);
            }
     
            List<PropertyDescriptor> originDescriptors = new List<PropertyDescriptor>();
            // Example: type properties A, B and C, with extensible properties B (an override) and
            // X, give A and C wrapped as origin descriptors, followed by B and X, in that order.
            originDescriptors.AddRange(descriptors.Select(o => this.GetOriginDescriptor(o)));
            originDescriptors.AddRange(this.extensionProperties);

            return originDescriptors.ToArray();
        }

        private PropertyDescriptor GetOriginDescriptor(PropertyDescriptor originDescriptor)
        {
            // An origin wrapper registered under the same name replaces the default wrapper and,
            // when it implements IOriginPropertyDescriptor, is handed the type's own descriptor.
            var descriptor = this.originWrapperDescriptors.FirstOrDefault(c => c.Name == originDescriptor.Name);
            if(descriptor is not null)
            {
                IOriginPropertyDescriptor od = descriptor as IOriginPropertyDescriptor;
                if(od is not null)
                {
                    od.SetOriginDescriptor(originDescriptor);
                }
                return descriptor;
            }

            // Otherwise the property is wrapped with the value behaviour for its name, which is
            // created here if none was defined.
            return new OriginPropertyDescriptor<T>(originDescriptor, this.GetPropertyValueBehavior(originDescriptor.Name));
        }

        private void ThrowFreeze()
        {
            // Guards the definition methods: once Freeze has run, adding extensible properties or
            // origin wrappers, or asking for a value behaviour, is an InvalidOperationException.
            if (this.isFreeze)
            {
                throw new System.InvalidOperationException("ObjectExtensionDescriptor already freezed.");
            }
        }

    }
}
