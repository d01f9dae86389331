/*
 * Keeps a read-only, observable list of R items built by transforming each item of a source
 * sequence, and follows the source's Add, Remove and Reset events. Two lists are held:
 * transformedItems mirrors the source order one-to-one, and targetItems is a filtered and sorted
 * view that is used only when a subclass turns on HasFilter or HasSort. TargetItems picks which of
 * the two the public list members read. During a rebuild or a large filter refresh, per-item
 * CollectionChanged events are dropped in favour of one Reset, and the per-item adding and
 * removing callbacks are queued and replayed afterwards. Subclasses plug in through virtual hooks
 * for filtering, sorting, mapping back to source objects and child collections for the deep
 * operations.
 */
namespace This.Data
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Linq;

	using This.Internal;
	using This.ViewModels;

	/// <summary>
	/// Consumers can only read; every mutating IList member throws NotSupportedException.
	/// </summary>
	public class TransformedCollection<T, R> : NotificationObject, INotifyCollectionChanged, IList<R>, IList, ITransformedCollection
	{
		private IEnumerable<T> itemsSource;
		/// <summary>
		/// Null when a protected constructor is used; the base OnCreateTransformedObject calls it,
		/// so such subclasses must override that method.
		/// </summary>
		private readonly Func<T, R> transformFunction;

		public TransformedCollection(IEnumerable<T> itemsSource, Func<T, R> transformFunction)
		{
			Guard.ThrowArgumentNullException(itemsSource);
			Guard.ThrowArgumentNullException(transformFunction);

			this.transformFunction = transformFunction;
			// Assigned after transformFunction because the ItemsSource setter transforms the whole
			// source at once.
			this.ItemsSource = itemsSource;
		}

		protected TransformedCollection(IEnumerable<T> itemsSource)
		{
			Guard.ThrowArgumentNullException(itemsSource);

			this.ItemsSource = itemsSource;
		}

		/// <summary>
		/// Leaves the source null until ItemsSource is set, so the collection starts empty.
		/// </summary>
		protected TransformedCollection()
		{
		}

		public IEnumerable<T> ItemsSource
		{
			get
			{
				return itemsSource;
			}
			set
			{
				// Detaches from the old source before the field is replaced, so its events no
				// longer reach this instance.
				if (itemsSource is INotifyCollectionChanged)
					((INotifyCollectionChanged)ItemsSource).CollectionChanged -= OnSourceCollectionChanged;

				this.SetProperty(value, ref this.itemsSource, () => this.ItemsSource);
				// Runs whatever SetProperty decides, so assigning the same source again still
				// rebuilds every item and raises Reset.
				RefreshSource();
			}
		}

		/// <summary>
		/// Without filter or sort the view is transformedItems itself and targetItems stays empty.
		/// </summary>
		protected List<R> TargetItems
		{
			get
			{
				if (!HasFilter && !HasSort)
					return transformedItems;
				return targetItems;
			}
		}

		/// <summary>
		/// Re-applies FilterPredicate by comparing the current view with the set of transformed
		/// items that now match, then removing and adding only the difference.
		/// </summary>
		public void Refresh()
		{
			// Only a filter triggers work here; a subclass with sort alone gets no reordering from
			// this call.
			if (!HasFilter)
				return;

			OnRefreshing();

			var filteredItems = new HashSet<R>();
			var availableItems = new HashSet<R>();

			filteredItems.AddRange(transformedItems.Where(FilterPredicate));
			availableItems.AddRange(targetItems);

			// Example: view {a, b}, matches now {b, c}, so removed is {a} and added is {c}.
			var removed = availableItems.Where(f => !filteredItems.Contains(f)).ToList();
			var added = filteredItems.Where(f => !availableItems.Contains(f)).ToList();

			// When more than 500 items move in either direction, per-item CollectionChanged events
			// are suppressed and replaced by a single Reset.
			var refreshAll = removed.Count > 500 || added.Count > 500;

			blockNotification = refreshAll;

			// Must follow the blockNotification assignment, because the callback queues are
			// created only while blocked.
			PrepareNotifyItems();

			// deleted is false because these items leave the view but still exist in the source.
			removed.ForEach(f => RemoveTargetItem(f, false));
			// Added items already passed the filter, so the predicate is skipped and isNewItem is
			// false.
			added.ForEach(f => AddTargetItemWithoutFilterPredicate(f, false));

			// Cleared before raising Reset, since RaiseCollectionChanged drops events while the
			// flag is set.
			blockNotification = false;

			if (refreshAll)
				RaiseCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

			// Replays queued callbacks after listeners have seen the Reset.
			EndNotifyItems();

			RaisePropertyChanged(nameof(this.Count));
			RaisePropertyChanged(nameof(this.HasAny));
			RaisePropertyChanged(nameof(this.IsEmpty));

			OnRefreshed();
		}

		public void SyncWithSource()
		{
			DoSyncWithSource();
		}

		public void SyncWithSourceDeep()
		{
			// Child collections are synced only when the shallow pass did not rebuild everything
			// through RefreshSource.
			if (!DoSyncWithSource())
			{
				// Iterates a snapshot, since changing a List during foreach throws
				// InvalidOperationException.
				foreach (var item in transformedItems.ToList())
				{
					GetChildrenCollections(item)?.ForEach(c => c.SyncWithSourceDeep());
				}
			}
		}

		/// <summary>
		/// Visits transformedItems, so filtered-out items are refreshed too.
		/// </summary>
		public void RefreshProperty(string name)
		{
			foreach (var item in transformedItems.ToList())
			{
				DoRefreshProperty(item, name);
			}
		}

		public void RefreshPropertyDeep(string name)
		{
			foreach (var item in transformedItems.ToList())
			{
				DoRefreshProperty(item, name);
				GetChildrenCollections(item)?.ForEach(c => c.RefreshPropertyDeep(name));
			}
		}

		public void RefreshPropertiesDeep()
		{
			foreach (var item in transformedItems.ToList())
			{
				DoRefreshProperties(item);
				GetChildrenCollections(item)?.ForEach(c => c.RefreshPropertiesDeep());
			}
		}

		protected virtual void DoRefreshProperty(R translated, string name)
		{
		}

		protected virtual void DoRefreshProperties(R translated)
		{
		}

		protected virtual void OnRefreshing()
		{
		}

		protected virtual void OnRefreshed()
		{
		}

		protected virtual void OnRefreshSource()
		{
		}

		/// <summary>
		/// A null source item maps to default(R), which the IEnumerable&lt;T&gt; overload of
		/// TransformCollection then drops.
		/// </summary>
		protected virtual R OnCreateTransformedObject(T item)
		{
			if (item == null)
				return default(R);

			return transformFunction(item);
		}

		/// <summary>
		/// DoSyncWithSource needs this to map items back to their source; an item whose source
		/// object is null is never treated as removed.
		/// </summary>
		protected virtual T GetSourceObject(R item)
		{
			return default;
		}

		/// <summary>
		/// Deep operations skip an item when this returns null.
		/// </summary>
		protected virtual IEnumerable<ITransformedCollection> GetChildrenCollections(R item)
		{
			return null;
		}

		/// <summary>
		/// When this or HasSort is true, additions go through FilterPredicate and the separate
		/// targetItems view.
		/// </summary>
		protected virtual bool HasFilter
		{
			get
			{
				return false;
			}
		}

		protected virtual bool HasSort
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Also consulted when only HasSort is true, because AddTargetItem runs whenever either
		/// flag is set.
		/// </summary>
		protected virtual bool FilterPredicate(R item)
		{
			return true;
		}

		/// <summary>
		/// Used as a comparer for BinarySearch, so it must order items consistently with
		/// targetItems' current order.
		/// </summary>
		protected virtual int SortPredicate(R item1, R item2)
		{
			return 0;
		}

		protected virtual void OnItemAdding(R item)
		{
		}

		protected virtual void OnItemAdded(R item)
		{
		}

		protected virtual void OnItemRemoving(R item)
		{
		}

		protected R CreateTransformedObject(T item)
		{
			return OnCreateTransformedObject(item);
		}

		/// <summary>
		/// Lazily transforms and skips null results.
		/// </summary>
		protected IEnumerable<R> TransformCollection(IEnumerable<T> sourceItems)
		{
			foreach (var item in sourceItems)
			{
				var targetObject = CreateTransformedObject(item);
				if (targetObject != null)
					yield return targetObject;
			}
		}

		/// <summary>
		/// Used for change-event item lists; each entry is cast to T and, unlike the other
		/// overload, null results are still yielded.
		/// </summary>
		protected IEnumerable<R> TransformCollection(IList sourceItems)
		{
			foreach (var item in sourceItems)
			{
				yield return CreateTransformedObject((T)item);
			}
		}

		/// <summary>
		/// Syncs in three passes: remove items whose source object is gone, insert source items not
		/// yet represented, then rebuild fully if the order differs; returns true only after a full
		/// rebuild.
		/// </summary>
		protected bool DoSyncWithSource()
		{
			if (ItemsSource == null)
				return false;

			// Membership uses T's Equals and GetHashCode.
			var sourceObjects = new HashSet<T>(ItemsSource);

			var index = 0;
			foreach (var item in transformedItems.ToList())
			{
				var sourceObject = GetSourceObject(item);
				if (sourceObject != null && !sourceObjects.Contains(sourceObject))
				{
					// index is not advanced because the next item shifts into this slot; example:
					// [a, b, c] with b gone removes at 1 and c is checked at 1.
					RemoveItems(index, 1, true);
				}
				else
					index++;
			}

			var transformedObjects = new HashSet<T>(transformedItems.Select(GetSourceObject));

			index = 0;
			foreach (var item in ItemsSource.ToList())
			{
				if (item != null && !transformedObjects.Contains(item))
				{
					// Inserts the missing item at its position in the source.
					AddItems(TransformCollection(item.AsEnumerable()), index);
				}
				++index;
			}

			var itemsModified = false;

			var allSourceObjects = ItemsSource.ToList();
			var allTransformedObjects = transformedItems.Select(GetSourceObject).ToList();

			// Order is compared only when counts match; the first mismatching position triggers a
			// full rebuild.
			if (allSourceObjects.Count == allTransformedObjects.Count)
			{
				for (var i = 0; i < allSourceObjects.Count; i++)
				{
					var sourceObject = allSourceObjects[i];
					var transformedObject = allTransformedObjects[i];

					if (sourceObject != null && !sourceObject.Equals(transformedObject))
					{
						itemsModified = true;
						break;
					}
				}
			}

			if (itemsModified)
				RefreshSource();

			RaisePropertyChanged(nameof(this.Count));
			RaisePropertyChanged(nameof(this.HasAny));
			RaisePropertyChanged(nameof(this.IsEmpty));

			return itemsModified;
		}

		public void RefreshSource()
		{
			OnRefreshSource();

			ResetItems(ItemsSource != null ? TransformCollection(ItemsSource) : null);

			// Removing before adding leaves exactly one handler attached even when already
			// subscribed.
			if (itemsSource is INotifyCollectionChanged)
			{
				((INotifyCollectionChanged)ItemsSource).CollectionChanged -= OnSourceCollectionChanged;
				((INotifyCollectionChanged)ItemsSource).CollectionChanged += OnSourceCollectionChanged;
			}
		}

		private readonly List<R> transformedItems = new List<R>();
		private readonly List<R> targetItems = new List<R>();

		/// <summary>
		/// Inserts at the source position; without filter or sort that position is also the view
		/// index carried by the Add event.
		/// </summary>
		private void AddItem(R newItem, int startIndex)
		{
			transformedItems.Insert(startIndex, newItem);

			if (HasFilter || HasSort)
			{
				AddTargetItem(newItem);
			}
			else
			{
				RaiseCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newItem, startIndex));
				NotifyAdding(newItem, true);
			}
		}

		/// <summary>
		/// Items are inserted consecutively from startIndex, and Count, HasAny and IsEmpty are
		/// announced once after all of them.
		/// </summary>
		private void AddItems(IEnumerable<R> newItems, int startIndex)
		{
			int index = startIndex;

			foreach (var item in newItems)
				AddItem(item, index++);

			RaisePropertyChanged(nameof(this.Count));
			RaisePropertyChanged(nameof(this.HasAny));
			RaisePropertyChanged(nameof(this.IsEmpty));
		}

		private void RemoveItem(int index, bool deleted)
		{
			R item = transformedItems[index];

			transformedItems.RemoveAt(index);

			// With a filter or sort the item is removed from the view and the event carries the
			// view index rather than the transformedItems index.
			if (HasFilter || HasSort)
			{
				RemoveTargetItem(item, deleted);
			}
			else
			{
				// Removal notifies the item before the event, whereas adding raises the event
				// first.
				NotifyRemoving(item, true);
				RaiseCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
			}
		}

		private void RemoveItems(int startIndex, int count, bool deleted)
		{
			// Always removes at startIndex because each removal shifts later items down; example:
			// startIndex 2, count 3 removes index 2 three times.
			for (var index = startIndex; index < startIndex + count; index++)
				RemoveItem(startIndex, deleted);

			RaisePropertyChanged(nameof(this.Count));
			RaisePropertyChanged(nameof(this.HasAny));
			RaisePropertyChanged(nameof(this.IsEmpty));
		}

		private void AddTargetItem(R newItem)
		{
			if (FilterPredicate(newItem))
				AddTargetItemWithoutFilterPredicate(newItem, true);
		}

		private void AddTargetItemWithoutFilterPredicate(R newItem, bool isNewItem)
		{
			// Position comes from the sort comparer when sorting, otherwise from the item's place
			// in source order.
			var targetIndex = GetInsertIndex(newItem);

			targetItems.Insert(targetIndex, newItem);

			var index = targetIndex;
			RaiseCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newItem, index));
			NotifyAdding(newItem, isNewItem);
		}

		int GetInsertIndex(R newItem)
		{
			if (HasSort)
				return GetSortedInsertIndex(newItem, new Sorter(SortPredicate));

			return GetFilterInsertIndex(newItem);
		}

		/// <summary>
		/// Keeps the view in the same relative order as transformedItems by placing the item right
		/// after the nearest preceding item that is already visible.
		/// </summary>
		private int GetFilterInsertIndex(R newItem)
		{
			// Precondition: newItem has already been inserted into transformedItems.
			if (transformedItems.Count == 0)
				throw new IndexOutOfRangeException();

			if (transformedItems.First().Equals(newItem))
				return 0;

			if (transformedItems.Last().Equals(newItem))
				return targetItems.Count;

			var baseIndex = transformedItems.IndexOf(newItem);

			// If no earlier item is visible, the new item goes to the front of the view.
			var previousItem = transformedItems.GetRangeRevert(baseIndex - 1, 0).FirstOrDefault(i => targetItems.Contains(i));

			if (previousItem == null)
				return 0;

			var indexByItem = targetItems.IndexOf(previousItem) + 1;

			if (indexByItem < 0)
				return targetItems.Count;

			return indexByItem;
		}

		private int GetSortedInsertIndex(R newItem, IComparer<R> comparer)
		{
			Guard.ThrowArgumentNullException(comparer);
			Guard.ThrowArgumentNullException(newItem);

			// BinarySearch returns the bitwise complement of the insertion point when no equal
			// item exists; example: -3 becomes 2.
			var index = targetItems.BinarySearch(newItem, comparer);

			if (index < 0)
				index = ~index;

			return index;
		}

		private void RemoveTargetItem(R removedItem, bool deleted)
		{
			// Reads TargetItems, so without filter or sort this removes from transformedItems; an
			// item absent from the view raises nothing.
			var index = TargetItems.IndexOf(removedItem);

			if (index >= 0)
			{
				TargetItems.RemoveAt(index);
				NotifyRemoving(removedItem, deleted);
				RaiseCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItem, index));
			}
		}

		/// <summary>
		/// Rebuilds with per-item events blocked, raises a single Reset, then replays queued
		/// callbacks.
		/// </summary>
		private void ResetItems(IEnumerable<R> newItems = null)
		{
			blockNotification = true;

			PrepareNotifyItems();

			// ClearItems' own Reset is swallowed here because blockNotification is already true.
			if (transformedItems.Count > 0)
				ClearItems();

			targetItems.Clear();

			if (newItems != null)
				AddItems(newItems, 0);

			blockNotification = false;

			RaiseCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			EndNotifyItems();
		}

		private void ClearItems()
		{
			var hadItems = TargetItems.Count > 0;
			// Each visible item is told it was deleted before the lists are emptied.
			TargetItems.ForEach(i => NotifyRemoving(i, true));
			TargetItems.Clear();
			transformedItems.Clear();
			targetItems.Clear();

			if (hadItems)
				RaiseCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

			RaisePropertyChanged(nameof(this.Count));
			RaisePropertyChanged(nameof(this.HasAny));
			RaisePropertyChanged(nameof(this.IsEmpty));
		}

		/// <summary>
		/// Relies on source indices matching transformedItems indices one-to-one.
		/// </summary>
		private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					AddItems(TransformCollection(e.NewItems), e.NewStartingIndex);
					break;
				case NotifyCollectionChangedAction.Remove:
					RemoveItems(e.OldStartingIndex, e.OldItems.Count, true);
					break;
				case NotifyCollectionChangedAction.Replace:
					// Sources that raise Replace or Move cannot be followed.
					throw new NotSupportedException();
				case NotifyCollectionChangedAction.Reset:
					ResetItems(ItemsSource != null ? TransformCollection(ItemsSource) : null);
					break;
				case NotifyCollectionChangedAction.Move:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// While true, RaiseCollectionChanged drops events and NotifyAdding or NotifyRemoving queue
		/// into the lists when they exist.
		/// </summary>
		private bool blockNotification;

		private List<NotifyItem> notifyAddItems;
		private List<NotifyItem> notifyRemoveItems;

		private void PrepareNotifyItems()
		{
			notifyAddItems = blockNotification ? new List<NotifyItem>() : null;
			notifyRemoveItems = blockNotification ? new List<NotifyItem>() : null;
		}

		private void EndNotifyItems()
		{
			// Replays removals before additions, each in original order.
			notifyRemoveItems?.ForEach(i => NotifyRemoving(i.Item, i.State));
			notifyAddItems?.ForEach(i => NotifyAdding(i.Item, i.State));

			notifyAddItems = null;
			notifyRemoveItems = null;
		}

		private void NotifyAdding(R item, bool newItem)
		{
			// Queuing needs both the flag and a list; when blocked without lists the callbacks run
			// at once.
			if (blockNotification && notifyAddItems != null)
			{
				notifyAddItems.Add(new NotifyItem(item, newItem));
				return;
			}

			// Order is OnItemAdding, then the item's own Adding, then OnItemAdded.
			OnItemAdding(item);

			if (item is INotifyItemInCollection notifyItem)
				notifyItem.Adding(this, newItem);

			OnItemAdded(item);
		}

		private void NotifyRemoving(R item, bool deleted)
		{
			if (blockNotification && notifyRemoveItems != null)
			{
				notifyRemoveItems.Add(new NotifyItem(item, deleted));
				return;
			}

			OnItemRemoving(item);

			if (item is INotifyItemInCollection notifyItem)
				notifyItem.Removing(this, deleted);
		}

		private void RaiseCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (CollectionChanged != null && !blockNotification)
				CollectionChanged(sender, e);
		}

		/// <summary>
		/// Adapts SortPredicate to IComparer&lt;R&gt; for List.BinarySearch.
		/// </summary>
		private class Sorter : IComparer<R>
		{
			private Func<R, R, int> sortFunc;

			public Sorter(Func<R, R, int> sortFunc)
			{
				this.sortFunc = sortFunc;
			}

			public int Compare(R x, R y) => sortFunc(x, y);
		}

		/// <summary>
		/// State holds isNewItem for queued additions and deleted for queued removals.
		/// </summary>
		private class NotifyItem
		{
			public R Item;
			public bool State;

			public NotifyItem(R item, bool state)
			{
				Item = item;
				State = state;
			}
		}

		#region INotifyCollectionChanged

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		#endregion

		#region IEnumerable

		/// <summary>
		/// Enumerates the current view; changes during enumeration make List's enumerator throw.
		/// </summary>
		public IEnumerator<R> GetEnumerator()
		{
			return TargetItems.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		#region IList

		public bool IsEmpty
		{
			get { return TargetItems.Count == 0; }
		}

		public bool HasAny
		{
			get { return !IsEmpty; }
		}

		public int Count
		{
			get { return TargetItems.Count; }
		}

		public R this[int index]
		{
			get { return TargetItems[index]; }
			set { throw new NotSupportedException(); }
		}

		public int IndexOf(R item)
		{
			return TargetItems.IndexOf(item);
		}

		public void Insert(int index, R item)
		{
			throw new NotSupportedException();
		}

		public void RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		public void Add(R item)
		{
			throw new NotSupportedException();
		}

		public void Clear()
		{
			throw new NotSupportedException();
		}

		public bool Contains(R item)
		{
			return TargetItems.Contains(item);
		}

		/// <summary>
		/// Copies view items from index onward; Array.SetValue throws if the array is too short.
		/// </summary>
		public void CopyTo(R[] array, int index)
		{
			foreach (var item in TargetItems)
				array.SetValue(item, index++);
		}

		public bool Remove(R item)
		{
			throw new NotSupportedException();
		}

		public bool IsReadOnly
		{
			get { return true; }
		}

		int IList.Add(object value)
		{
			throw new NotSupportedException();
		}

		bool IList.Contains(object value)
		{
			return TargetItems.Contains((R)value);
		}

		void IList.Clear()
		{
			throw new NotSupportedException();
		}

		int IList.IndexOf(object value)
		{
			return TargetItems.IndexOf((R)value);
		}

		void IList.Insert(int index, object value)
		{
			throw new NotSupportedException();
		}

		void IList.Remove(object value)
		{
			throw new NotSupportedException();
		}

		void IList.RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		void ICollection.CopyTo(Array array, int index)
		{
			foreach (var item in TargetItems)
				array.SetValue(item, index++);
		}

		bool IList.IsReadOnly
		{
			get { return true; }
		}

		bool IList.IsFixedSize
		{
			get { return true; }
		}

		int ICollection.Count
		{
			get { return Count; }
		}

		object ICollection.SyncRoot
		{
			get { return ((ICollection)TargetItems).SyncRoot; }
		}

		bool ICollection.IsSynchronized
		{
			get { return true; }
		}

		object IList.this[int index]
		{
			get { return TargetItems[index]; }
			set { throw new NotSupportedException(); }
		}

		#endregion
	}
}
