/*
 * Describes how one component type is extended. The public interface gives the type, the sources
 * of its original property descriptors, and a factory for extensions of an origin object. The
 * internal interface adds the selection and expansion descriptors, registration of added and
 * wrapped descriptors, dependency lookup by property name, and metadata calls shaped like those of
 * ICustomTypeDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace This.Data
{
    /// <summary>
    /// Describes the extension of one component type.
    /// </summary>
    public interface IObjectExtensionDescriptor
    {
        Type GetComponentType();

        IEnumerable<IOriginPropertyDescriptorSource> GetOriginDescriptors();

        IObjectExtension CreateObjectExtension(object origin);
    }

    /// <summary>
    /// The descriptor as the extensions and collections use it: the type metadata behind
    /// ICustomTypeDescriptor and the extensible property descriptors.
    /// </summary>
    internal interface IObjectExtensionDescriptorInternal : IObjectExtensionDescriptor
    {
        IExpandableExtensiblePropertyDescriptor ExpandablePropertyDescriptor { get; }

        ISelectableExtensiblePropertyDescriptor SelectablePropertyDescriptor { get; }

        void Freeze();

        void Add(ExtensiblePropertyDescriptor descriptor);

        void AddOriginWrapper(PropertyDescriptor descriptor);

        IEnumerable<ExtensiblePropertyDescriptor> GetExtensibleDescriptors();

        IEnumerable<ExtensiblePropertyDescriptor> GetDependencies(string propertyName);

        /// <summary>
        /// Unlike the public overload, this one also receives the collection the new extension is
        /// created for.
        /// </summary>
        IObjectExtension CreateObjectExtension(object origin, ObjectExtensionCollection collection);

        AttributeCollection GetAttributes();

        string GetClassName();

        string GetComponentName();

        TypeConverter GetConverter();

        EventDescriptor GetDefaultEvent();

        PropertyDescriptor GetDefaultProperty();

        object GetEditor(Type editorBaseType);

        EventDescriptorCollection GetEvents(Attribute[] attributes);

        EventDescriptorCollection GetEvents();

        /// <summary>
        /// Same shape as ICustomTypeDescriptor.GetProperties(Attribute[]); the parameterless
        /// overload below takes no attribute array.
        /// </summary>
        PropertyDescriptorCollection GetProperties(Attribute[] attributes);

        PropertyDescriptorCollection GetProperties();
    }
}
