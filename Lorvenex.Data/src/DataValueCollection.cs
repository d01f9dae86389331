/*
 * Adds typed getters and setters on top of DataValueCollectionBase that find items by id or by
 * name through GetItem. Every setter goes into one of two private Set overloads. A null value
 * removes all items of that type with the key. Otherwise GetOrAdd returns the existing item, or
 * creates, names and appends one, and the assign delegate then writes the value into it.
 */
using System;
using System.Linq;

namespace Lorvenex.Data
{
    /// <summary>
    /// A collection of data values of any type, with typed access to its values by id or name.
    /// The getters answer null when no item of that type carries the id or name; the setters
    /// change the first such item or add a new one.
    /// </summary>
    public class DataValueCollection : DataValueCollectionBase<DataValueBase>
    {
        public DataValueCollection()
        {
        }

        public DataValueCollection(int id)
            : base(id)
        {
        }

        /// <summary>
        /// The ?. operator turns a missing item into null, so a null result from a string getter
        /// cannot tell a missing item from one whose Value is null.
        /// </summary>
        public string GetValueString(int id) => GetItem<DataValueString>(id)?.Value;
        public string GetValueString(string name) => GetItem<DataValueString>(name)?.Value;
        public int? GetValueInt32(int id) => GetItem<DataValueInt32>(id)?.Value;
        public int? GetValueInt32(string name) => GetItem<DataValueInt32>(name)?.Value;
        public bool? GetValueBool(int id) => GetItem<DataValueBool>(id)?.Value;
        public bool? GetValueBool(string name) => GetItem<DataValueBool>(name)?.Value;
        public float? GetValueFloat(int id) => GetItem<DataValueFloat>(id)?.Value;
        public float? GetValueFloat(string name) => GetItem<DataValueFloat>(name)?.Value;
        public double? GetValueDouble(int id) => GetItem<DataValueDouble>(id)?.Value;
        public double? GetValueDouble(string name) => GetItem<DataValueDouble>(name)?.Value;
        public Guid? GetValueGuid(int id) => GetItem<DataValueGuid>(id)?.Value;
        public Guid? GetValueGuid(string name) => GetItem<DataValueGuid>(name)?.Value;
        public DateTimeOffset? GetValueDateTime(int id) => GetItem<DataValueDateTime>(id)?.Value;
        public DateTimeOffset? GetValueDateTime(string name) => GetItem<DataValueDateTime>(name)?.Value;
        /// <summary>
        /// The tag getters read the same DataTagValue item, so a tag's text and catalog always come
        /// from one entry. GetValueEnum has no name overload.
        /// </summary>
        public UserTypeValue GetValueEnum(int id) => GetItem<DataValueEnum>(id)?.Value;
        public string GetValueTag(int id) => GetItem<DataTagValue>(id)?.Value;
        public string GetValueTagCatalog(int id) => GetItem<DataTagValue>(id)?.Catalog;

        /// <summary>
        /// The member's value text, or the raw text kept when the enum type was unknown.
        /// </summary>
        public string GetValueEnumAsString(string name)
        {
            var item = GetItem<DataValueEnum>(name);
            // The ?? falls back to ValueAsString when either item.Value or its text is null.
            return item == null ? null : item.Value?.Value ?? item.ValueAsString;
        }

        // A null value removes the item, so the getter then answers null as well.

        public void SetValueString(int id, string value) => Set(id, value, () => new DataValueString(id), i => i.Value = value);
        /// <summary>
        /// The factory creates an unnamed DataValueString, so this overload relies on GetOrAdd
        /// naming the new item.
        /// </summary>
        public void SetValueString(string name, string value) => Set(name, value, () => new DataValueString(), i => i.Value = value);
        /// <summary>
        /// Boxing a null int? into object gives a null reference, which is how Set sees it. The
        /// value.Value in the lambda is therefore reached only for a non-null value and cannot
        /// throw.
        /// </summary>
        public void SetValueInt32(int id, int? value) => Set(id, value, () => new DataValueInt32(id), i => i.Value = value.Value);
        public void SetValueBool(int id, bool? value) => Set(id, value, () => new DataValueBool(id), i => i.Value = value.Value);
        public void SetValueFloat(int id, float? value) => Set(id, value, () => new DataValueFloat(id), i => i.Value = value.Value);
        public void SetValueDateTime(int id, DateTimeOffset? value) => Set(id, value, () => new DataValueDateTime(id), i => i.Value = value.Value);
        public void SetValueGuid(int id, Guid? value) => Set(id, value, () => new DataValueGuid(id), i => i.Value = value.Value);

        /// <summary>
        /// The name is written on every call, not only when the item is created, and SetNameUnsafe
        /// skips ValidateName. The item is still found by id, so a later SetValueGuid(id, value)
        /// keeps that name.
        /// </summary>
        public void SetValueGuid(int id, string name, Guid? value) => Set(id, value, () => new DataValueGuid(id), i =>
        {
            i.SetNameUnsafe(name);
            i.Value = value.Value;
        });

        /// <summary>
        /// A null value removes the item even when a type is given. Otherwise Type and Value are
        /// both replaced on the found or new item.
        /// </summary>
        public void SetValueEnum(int id, UserType type, UserTypeValue value) => Set(id, value, () => new DataValueEnum(id), i =>
        {
            i.Type = type;
            i.Value = value;
        });

        /// <summary>
        /// A null or empty catalog removes the tag value with this id.
        /// </summary>
        public void SetValueTag(int id, string catalog, string value) => Set(id, string.IsNullOrEmpty(catalog) ? null : catalog, () => new DataTagValue(id), i =>
        {
            // Only the catalog decides removal, so a tag with a catalog and a null value is kept
            // and its Value set to null.
            i.Catalog = catalog;
            i.Value = value;
        });

        /// <summary>
        /// The int id is compared with the nullable Id, so items without an Id are never matched or
        /// removed here.
        /// </summary>
        private void Set<TItem>(int id, object value, Func<TItem> create, Action<TItem> assign) where TItem : DataValueBase
        {
            if (value == null)
            {
                // ToList copies the matches first, because removing from Items while the query
                // still enumerates it could fail. Every item of this type with the id is removed,
                // not just one.
                foreach (var old in Items.OfType<TItem>().Where(i => i.Id == id).ToList())
                    Items.Remove(old);
                return;
            }

            // The assign delegate writes into the item after GetOrAdd has already put it into
            // Items.
            assign(GetOrAdd(id, create));
        }

        private void Set<TItem>(string name, object value, Func<TItem> create, Action<TItem> assign) where TItem : DataValueBase
        {
            if (value == null)
            {
                // String == compares ordinally and is case-sensitive. A null name matches items
                // whose Name is null.
                foreach (var old in Items.OfType<TItem>().Where(i => i.Name == name).ToList())
                    Items.Remove(old);
                return;
            }

            assign(GetOrAdd(name, create));
        }

        private TItem GetOrAdd<TItem>(int id, Func<TItem> create) where TItem : DataValueBase
        {
            // The factory is called only when GetItem finds nothing. An existing item keeps its
            // identity, and the caller reassigns only its contents.
            var item = GetItem<TItem>(id);
            if (item == null)
            {
                item = create();
                Items.Add(item);
            }
            return item;
        }

        private TItem GetOrAdd<TItem>(string name, Func<TItem> create) where TItem : DataValueBase
        {
            var item = GetItem<TItem>(name);
            if (item == null)
            {
                item = create();
                // Named with SetNameUnsafe before it is added, so a ValidateName override cannot
                // reject a name used as the lookup key, and the next call with the same name finds
                // this item.
                item.SetNameUnsafe(name);
                Items.Add(item);
            }
            return item;
        }
    }
}
