using System.Collections.Generic;

namespace This.Data
{
    /// <summary>
    /// Reads and writes one added property of extensions of T.
    /// </summary>
    public interface IExtensionPropertyEditor<T, P>
    {
        bool IsReadOnly { get; }

        P GetValue(IObjectExtension extension);

        void SetValue(IObjectExtension extension, P value);

        P GetValue(ObjectExtensionCollection collection, T item);

        void SetValue(ObjectExtensionCollection collection, T item, P value);
    }

    /// <summary>
    /// Reads and writes one value for a group of items of a collection.
    /// </summary>
    public interface IPropertyValueGroupEditor<T, P>
    {
        IEnumerable<T> Items { get; }

        IEnumerable<IObjectExtension> ExtendedItems { get; }

        void SetValue(T item, P value);

        void SetValue(IObjectExtension item, P value);

        void SetValue(P value);
    }

    /// <summary>
    /// The selection of a collection.
    /// </summary>
    public interface ISelectEditor<T> : IPropertyValueGroupEditor<T, bool>
    {
        T SelectedItem { get; }

        IObjectExtension SelectedExtendedItem { get; }

        void DeselectAll();

        void SelectOnly(T item);

        void SelectOnly(IObjectExtension item);
    }

    /// <summary>
    /// Lets the selection operator tell its editors that the selection changed.
    /// </summary>
    internal interface ISelectEditorInternal<T>
    {
        void RaiseChanged();
    }

    /// <summary>
    /// The expansion of a collection.
    /// </summary>
    public interface IExpandEditor<T> : IPropertyValueGroupEditor<T, bool>
    {
    }
}
