using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Lorvenex.Data
{
    /// <summary>
    /// A data value holding child values of type T in the observable Items list.
    /// </summary>
    public abstract class DataValueCollectionBase<T> : DataValueBase where T : DataValueBase
    {
        protected DataValueCollectionBase()
        {
            Items = new ObservableCollection<T>();
            Items.CollectionChanged += (s, e) => OnItemsChanged(e);
        }

        protected DataValueCollectionBase(int id)
            : this()
        {
            Id = id;
        }

        public ObservableCollection<T> Items { get; }

        protected virtual void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// The first item with this id, or null.
        /// </summary>
        public T GetItem(int id)
        {
            return Items.FirstOrDefault(i => i.Id == id);
        }

        /// <summary>
        /// The first item with this name, or null.
        /// </summary>
        public T GetItem(string name)
        {
            return Items.FirstOrDefault(i => i.Name == name);
        }

        /// <summary>
        /// The first item of type TItem with this id, or null.
        /// </summary>
        public TItem GetItem<TItem>(int id) where TItem : T
        {
            return Items.OfType<TItem>().FirstOrDefault(i => i.Id == id);
        }

        /// <summary>
        /// The first item of type TItem with this name, or null.
        /// </summary>
        public TItem GetItem<TItem>(string name) where TItem : T
        {
            return Items.OfType<TItem>().FirstOrDefault(i => i.Name == name);
        }

        /// <summary>
        /// Removes every item with this id.
        /// </summary>
        public void Remove(int id)
        {
            foreach (var item in Items.Where(i => i.Id == id).ToList())
                Items.Remove(item);
        }

        /// <summary>
        /// Removes every item with this name.
        /// </summary>
        public void Remove(string name)
        {
            foreach (var item in Items.Where(i => i.Name == name).ToList())
                Items.Remove(item);
        }

        public bool Remove(T item)
        {
            return Items.Remove(item);
        }

        /// <summary>
        /// Puts value in place of the items of type TItem with value's id, or adds it when there is
        /// none.
        /// </summary>
        public void Replace<TItem>(int id, TItem value) where TItem : T
        {
            var old = Items.OfType<TItem>().FirstOrDefault(i => i.Id == id);
            var index = old == null ? -1 : Items.IndexOf(old);
            foreach (var item in Items.OfType<TItem>().Where(i => i.Id == id).ToList())
                Items.Remove(item);
            if (value == null)
                return;
            value.Id = id;
            if (index >= 0 && index <= Items.Count)
                Items.Insert(index, value);
            else
                Items.Add(value);
        }
    }
}
