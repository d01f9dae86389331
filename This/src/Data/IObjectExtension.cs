using System.Collections.Generic;

namespace This.Data
{
    /// <summary>
    /// An extension wrapped around a source object, as the collections, operators, editors and
    /// filters see it.
    /// </summary>
    public interface IObjectExtension
    {
        int TreeLevel { get; }

        object GetSourceItem();

        IObjectExtension GetParent();

        IEnumerable<IObjectExtension> GetChildren();

        ObjectExtensionCollection GetCollection();

        IEnumerable<ObjectExtensionCollection> GetChildrenCollections();

        IObjectExtensionDescriptor GetDescriptor();

        void RefreshProperty(string name);

        void RefreshProperties();

        PropertyType GetPropertyValue<PropertyType>(string name);
    }

    /// <summary>
    /// An extension of a source object of type T.
    /// </summary>
    public interface IObjectExtension<T> : IObjectExtension
    {
    }

    /// <summary>
    /// Internal access of collections, operators and editors to an extension.
    /// </summary>
    internal interface IObjectExtensionInternal
    {
        ObjectExtensionCollection GetRootCollection();

        IObjectExtensionDescriptorInternal GetDescriptorInternal();

        void UpdateHasChildren(bool hasChildren);

        void ForceChildren();

        void RefreshChildrenCollection();

        SelectionOperator GetSelectorOperator();

        ExpandableOperator GetExpandableOperator();
    }
}
