namespace This.Data
{
    /// <summary>
    /// A child collection that a parent collection refreshes along with itself.
    /// </summary>
    public interface ITransformedCollection
    {
        void SyncWithSourceDeep();

        void RefreshPropertyDeep(string name);

        void RefreshPropertiesDeep();
    }

    /// <summary>
    /// Told by a collection when the item is added to or removed from it.
    /// </summary>
    public interface INotifyItemInCollection
    {
        void Adding(object collection, bool newItem);

        void Removing(object collection, bool deleted);
    }

    /// <summary>
    /// Raised by the selection and expansion operators for a single item.
    /// </summary>
    public delegate void SelectionEvent(object sender, object item);

    /// <summary>
    /// Raised by the selection operator for a group of items.
    /// </summary>
    public delegate void SelectionItemsEvent(object sender, System.Collections.Generic.IEnumerable<object> items);
}
