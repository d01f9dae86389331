using System.Collections.Generic;
using System.ComponentModel;

namespace This.Data
{
    /// <summary>
    /// A property added to a type by its extension descriptor.
    /// </summary>
    internal interface IExtensiblePropertyDescriptor
    {
    }

    /// <summary>
    /// An added property that holds the "selected" flag of an extension.
    /// </summary>
    internal interface ISelectableExtensiblePropertyDescriptor
    {
        bool IsSelected(object extension);

        void SetSelected(object extension, bool value);

        void InitSelected(object extension);
    }

    /// <summary>
    /// An added property that holds the "expanded" flag of an extension.
    /// </summary>
    internal interface IExpandableExtensiblePropertyDescriptor
    {
        bool IsExpanded(object extension);

        void SetExpanded(object extension, bool value);

        void InitExpanded(object extension);
    }

    /// <summary>
    /// An added property that replaces an existing property of the type with the same name.
    /// </summary>
    internal interface IOverrideExtensiblePropertyDescriptor
    {
        string Name { get; }
    }

    /// <summary>
    /// An added property whose value is the collection of child extensions.
    /// </summary>
    internal interface ICollectionExtensiblePropertyDescriptor
    {
        IEnumerable<IObjectExtension> GetChildren(IObjectExtension extension);

        ObjectExtensionCollection GetCollection(IObjectExtension extension);
    }

    /// <summary>
    /// A descriptor that wraps the original property descriptor of the type.
    /// </summary>
    internal interface IOriginPropertyDescriptor
    {
        void SetOriginDescriptor(PropertyDescriptor originDescriptor);
    }

    /// <summary>
    /// Gives the original property descriptor and the descriptor that wraps it on the extension.
    /// </summary>
    public interface IOriginPropertyDescriptorSource
    {
        PropertyDescriptor GetOriginDescriptor();

        PropertyDescriptor GetOuterDescriptor();
    }
}
