/*
 * Extension and helper methods over sequences and lists: picking a sole element, joining strings,
 * chunking, index and neighbour lookups, bulk adds to observable collections and hash sets, and
 * counted loops. The file also has two hand-written lazy iterators for mixed-type object
 * sequences. SelectIf and WhereIf check their arguments at call time and return a
 * SelectIfTypeEnumerableIterator or WhereIfTypeEnumerableIterator, both built on the abstract
 * Iterator base, whose state field drives enumeration. Those iterators transform or filter only
 * items of the requested type and pass every other item, including null, through unchanged.
 */
using System.Collections;

namespace This
{
	public static class CollectionExtensions
	{
		public static T ExclusiveOrDefault<T>(this IEnumerable<T> source)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			// Takes at most two items, so a long or endless sequence is read only that far, and
			// returns the element only when exactly one exists. Example: [7] gives 7, while [] and
			// [7, 8] both give default(T).
			var array = source.Take(2).ToArray();
			if (array.Length != 1)
				return default;
			else
				return array[0];
		}

		/// <summary>
		/// Lazily turns a non-generic IEnumerable into IEnumerable&lt;object&gt; so LINQ operators
		/// apply; a null collection yields an empty sequence instead of throwing.
		/// </summary>
		public static IEnumerable<object> ForLinq(this IEnumerable collection)
		{
			if (collection is not null)
			{
				foreach (var item in collection)
				{
					yield return item;
				}
			}
		}

		public static void InsertAfter<T>(this IList<T> collection, T insertItem, T indexItem)
		{
			Internal.Guard.ThrowArgumentNullException(collection);
			// The instance IList<T>.IndexOf is chosen over the IndexOf extension below and returns
			// -1 for an absent item, making index 0. Example with [a, b, c]: after c gives 3,
			// which equals Count, so insertItem is appended; after b gives 2, so it goes between b
			// and c; an absent indexItem gives 0, so it goes to the front, or is appended when the
			// list is empty.
			var index = collection.IndexOf(indexItem) + 1;
			if (index < 0
				|| index >= collection.Count)
			{
				collection.Add(insertItem);
			}
			else
				collection.Insert(index, insertItem);
		}

		public static T AddAndReturn<T>(this IList<T> collection, T item)
		{
			Internal.Guard.ThrowArgumentNullException(collection);
			collection.Add(item);
			return item;
		}

		public static IEnumerable<T> Origins<T>(this Data.ObjectExtensionCollection collection)
		{
			Internal.Guard.ThrowArgumentNullException(collection);
			// Keeps each entry's GetSourceItem result only if it is a T; OfType also drops null
			// results.
			return collection.Select(d => d.GetSourceItem()).OfType<T>();
		}

		public static string AggregateWith(this IEnumerable<string> items, string with)
		{
			return items.AggregateWith(with, String.Empty);
		}

		public static string AggregateWith(this IEnumerable<string> items, string with, string emptyValue)
		{
			// items is enumerated once by Any and again by Aggregate, so a lazy source runs twice.
			// A null separator counts as empty. Example: ["a", "b", "c"] with ", " gives "a, b,
			// c"; a single item comes back unchanged.
			if (items is null || items.Any() == false)
				return emptyValue;
			return items.Aggregate((s1, s2) => s1 + (with ?? String.Empty) + s2);
		}


		/// <summary>
		/// Not an extension method, so call it as CollectionExtensions.ChunkBy(source, size). Each
		/// round yields the next chunkSize items as a new list and rebinds source to a Skip over
		/// the rest, so every round re-reads the original sequence from its start through the
		/// stacked Skip calls. Example: five items with chunkSize 2 give [1, 2], [3, 4], [5].
		/// </summary>
		public static IEnumerable<List<TSource>> ChunkBy<TSource>(IEnumerable<TSource> source, int chunkSize)
		{
			while (source.Any())
			{
				yield return source.Take(chunkSize).ToList();
				source = source.Skip(chunkSize);
			}
		}

		#region take action

		public static IEnumerable<int> Take(int count)
		{
			return Take(0, count);
		}

		/// <summary>
		/// Yields count values start, start + 1, and so on through Enumerable.Range, which throws
		/// for a negative count; Take(3) gives 0, 1, 2.
		/// </summary>
		public static IEnumerable<int> Take(int start, int count)
		{
			return Enumerable.Range(start, count);
		}

		public static void RunAction(int count, Action<int> action)
		{
			RunAction(0, count, action);
		}

		public static void RunAction(int start, int count, Action<int> action)
		{
			if (action == null)
				return;

			// Runs at once through the ForEach extension in this class, for example RunAction(2,
			// 3, a) calls a(2), a(3), a(4); a null action is a no-op.
			Take(start, count).ForEach(i => action(i));
		}

		/// <summary>
		/// Extension on int that lazily yields action(0) through action(count - 1), running action
		/// again on each re-enumeration. Example: 3.CollectResult(i =&gt; i * i) gives 0, 1, 4. A
		/// null action or a count of zero or less yields nothing.
		/// </summary>
		public static IEnumerable<T> CollectResult<T>(this int count, Func<int, T> action)
		{
			if (action == null)
				yield break;

			if (count <= 0)
				yield break;

			for (int i = 0; i < count; i++)
			{
				yield return action(i);
			}
		}

		#endregion

		#region Extension from CollectionExtensions


		/// <summary>
		/// 當 main 為空且 alternative 有資料時回傳 alternative
		/// </summary>
		/// <param name="main"></param>
		/// <param name="alternative"></param>
		/// <returns></returns>
		public static IEnumerable<T> OrIfEmpty<T>(this IEnumerable<T> main, IEnumerable<T> alternative)
		{
			// Streams main first and enumerates alternative only when main produced nothing, so
			// neither is buffered.
			var hasItem = false;
			foreach (var item in main)
			{
				yield return item;
				hasItem = true;
			}

			if (hasItem == false)
			{
				foreach (var item in alternative)
				{
					yield return item;
				}
			}
		}

		/// <summary>
		/// 建立一個只包含 item 的 IEnumerabel 結果
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="item"></param>
		/// <returns></returns>
		public static IEnumerable<T> AsEnumerable<T>(this T item)
		{
			yield return item;
		}

		/// <summary>
		/// T cannot be inferred from a non-generic IList, so callers give it explicitly; each
		/// element is cast lazily as it is read, and an element of another type throws
		/// InvalidCastException.
		/// </summary>
		public static IEnumerable<T> AsEnumerable<T>(this IList items)
		{
			foreach (var item in items)
			{
				yield return (T)item;
			}
		}

		/// <summary>
		/// 透過 action 處理每一項
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="source"></param>
		/// <param name="action"></param>
		/// <example>
		/// resultList.ForEach(c =>
		/// {
		///		MessageBox.Show($"{c.Group}-{c.LessonCode}: {c.Reason}");
		/// });
		/// </example>
		public static void ForEach<T>(this IEnumerable<T>? source, Action<T> action)
		{
			// Unlike lazy LINQ operators this enumerates at once; a null source is a no-op, but a
			// null action throws NullReferenceException on the first item.
			if (source == null)
				return;
			foreach (var item in source)
			{
				action(item);
			}
		}

		/// <summary>
		/// 加入一整個列表
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="data"></param>
		/// <param name="items"></param>
		public static void AddRange<T>(this System.Collections.ObjectModel.ObservableCollection<T> data, IEnumerable<T> items)
		{
			// Adds one item at a time, so the ObservableCollection raises a separate change
			// notification per item; a null collection or null items does nothing.
			if (data != null && items != null)
			{
				foreach (var item in items)
				{
					data.Add(item);
				}
			}
		}

		public static void AddRange<T>(this HashSet<T> data, IEnumerable<T> items)
		{
			// HashSet.Add ignores items already present, so duplicates are silently dropped.
			if (data != null && items != null)
			{
				foreach (var item in items)
				{
					data.Add(item);
				}
			}
		}

		/// <summary>
		/// 先清空 items ，然後加入一整個列表
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="data"></param>
		/// <param name="items"></param>
		public static void ClearAndAdd<T>(this System.Collections.ObjectModel.ObservableCollection<T> data, IEnumerable<T> items)
		{
			// Clears even when items is null, which leaves the collection empty.
			if (data != null)
				data.Clear();
			if (data != null && items != null)
			{
				foreach (var item in items)
				{
					data.Add(item);
				}
			}
		}

		public static void ClearAndAdd<T>(this System.Collections.ObjectModel.ObservableCollection<T> data, T item)
		{
			if (data != null)
				data.Clear();
			// A null item leaves the collection empty after the clear.
			if (data != null && item != null)
			{
				data.Add(item);
			}
		}

		/// <summary>
		/// 尋找 item 在列表中的 Index 位置
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="list"></param>
		/// <param name="item"></param>
		/// <returns>若找到則回傳 Index 位置，未找到則回傳 -1</returns>
		public static int IndexOf<T>(this IEnumerable<T>? list, T item)
		{
			// A null item returns -1 even if the sequence contains null. Positions are counted
			// during enumeration, so any sequence works; on an IList<T> receiver the instance
			// IndexOf is picked instead.
			if (list == null || item == null)
				return -1;
			var index = 0;
			foreach (var i in list)
			{
				// object.Equals falls back to the element's Equals override, so value-equal items
				// match, not only the same reference.
				if (object.Equals(i, item))
					return index;
				index++;
			}
			return -1;
		}

		/// <summary>
		/// 尋找符合條件式的項目在列表中的 Index 位置
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="list"></param>
		/// <param name="predicate"></param>
		/// <returns>若找到則回傳 Index 位置，未找到則回傳 -1</returns>
		public static int IndexOf<T>(this IEnumerable<T>? list, Func<T, bool> predicate)
		{
			if (list == null || predicate == null)
				return -1;
			var index = 0;
			foreach (var i in list)
			{
				if (predicate(i))
					return index;
				index++;
			}
			return -1;
		}

		/// <summary>
		/// Returns the element right after the first one matching predicate; that next element is
		/// returned without being tested. Example: [1, 2, 3] with i == 2 gives 3, while i == 3 (the
		/// last item) or no match gives default(T).
		/// </summary>
		public static T Next<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			var hit = false;
			using (var enumerator = source.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					if (hit)
					{
						return enumerator.Current;
					}

					if (predicate(enumerator.Current))
					{
						hit = true;
					}
				}
			}
			return default;
		}

		public static T Next<T>(this IEnumerable<T> source, T pos)
		{
			return source.Next(i => i.Equals(pos));
		}

		/// <summary>
		/// Returns the element just before the first match. The first element is stored as prev
		/// without being tested, and match only records that one element has been seen, so a match
		/// on the first element is ignored. Example: [1, 2, 3] with i == 3 gives 2, while i == 1
		/// gives default(T).
		/// </summary>
		public static T Prev<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			var prev = default(T);
			var match = false;
			using (var enumerator = source.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					if (match && predicate(enumerator.Current))
					{
						return prev;
					}
					prev = enumerator.Current;
					match = true;
				}
			}

			return default;
		}

		public static T Prev<T>(this IEnumerable<T> source, T pos)
		{
			return source.Prev(i => i.Equals(pos));
		}

		/// <summary>
		/// Yields list[upperIndex] down to list[lowerIndex] inclusive, so [a, b, c, d] with 3 and 1
		/// gives d, c, b. Because this is an iterator, a null list yields nothing, and the checks
		/// that 0 &lt;= lowerIndex &lt;= upperIndex &lt; Count throw only when enumeration starts.
		/// </summary>
		public static IEnumerable<T> GetRangeRevert<T>(this IList<T> list, int upperIndex, int lowerIndex = 0)
		{
			if (list is null)
				yield break;

			if (lowerIndex >= list.Count || lowerIndex < 0)
				throw new IndexOutOfRangeException();
			if (upperIndex >= list.Count || upperIndex < lowerIndex)
				throw new IndexOutOfRangeException();

			for (int i = upperIndex; i >= lowerIndex; i--)
			{
				yield return list[i];
			}
		}

		/// <typeparam name="TType"></typeparam>
		/// <typeparam name="TResult"></typeparam>
		/// <param name="source">混合型別的集合</param>
		/// <param name="selector">只對  TType 型別項目做轉換</param>
		/// <returns></returns>
		public static IEnumerable<object> SelectIf<TType, TResult>(this IEnumerable<object> source, Func<TType, TResult> selector)
		{
			// These checks run at the call because the method returns an iterator object instead
			// of using yield.
			if (source == null)
				throw new ArgumentNullException(nameof(source));
			if (selector == null)
				throw new ArgumentNullException(nameof(selector));

			// Items whose runtime type is assignable to TType are replaced by selector's result,
			// and all others pass through. Example: [1, "a", 2] with SelectIf<int, int>(x => x *
			// 10) gives 10, "a", 20.
			return new SelectIfTypeEnumerableIterator<TType, TResult>(source, selector);
		}

		public static IEnumerable<object> SelectIf<TType>(this IEnumerable<object> source, Func<TType, object> selector)
		{
			if (source == null)
				throw new ArgumentNullException(nameof(source));
			if (selector == null)
				throw new ArgumentNullException(nameof(selector));

			return new SelectIfTypeEnumerableIterator<TType, object>(source, selector);
		}

		public static IEnumerable<object> SelectIf<TType>(this IEnumerable<object> source, Func<TType, bool> predicate, Func<TType, object> selector)
		{
			if (source == null)
				throw new ArgumentNullException(nameof(source));
			if (selector == null)
				throw new ArgumentNullException(nameof(selector));

			// predicate is not checked; a null predicate sends the iterator down its no-predicate
			// path, like the two-argument overload. Otherwise TType items failing predicate are
			// dropped.
			return new SelectIfTypeEnumerableIterator<TType, object>(source, predicate, selector);
		}

		public static IEnumerable<object> WhereIf<TType>(this IEnumerable<object> source, Func<TType, bool> predicate)
		{
			if (source == null)
				throw new ArgumentNullException(nameof(source));
			if (predicate == null)
				throw new ArgumentNullException(nameof(predicate));

			// [1, "a", 2] with WhereIf<int>(x => x > 1) gives "a", 2.
			return new WhereIfTypeEnumerableIterator<TType>(source, predicate);
		}

		#endregion

	}

	/// <summary>
	/// Base for enumerables that act as their own enumerator. state is 0 when created, 1 once
	/// handed out, 2 while the derived MoveNext walks the source, and -1 after Dispose. Derived
	/// classes supply Clone and MoveNext and act only on states 1 and 2.
	/// </summary>
	public abstract class Iterator<TSource> : IEnumerable<TSource>, IEnumerator<TSource>
	{
		internal TSource? current;
		internal int state;

		/// <summary>
		/// Thread that created the instance; only that thread may reuse this object as the
		/// enumerator.
		/// </summary>
		int threadId;

		public Iterator()
		{
			threadId = Thread.CurrentThread.ManagedThreadId;
		}

		public TSource? Current => current;

		object IEnumerator.Current => Current;

		public virtual void Dispose()
		{
			current = default!;
			state = -1;
		}

		public IEnumerator<TSource> GetEnumerator()
		{
			// The first call on the creating thread returns this object itself. Later calls, or
			// calls from another thread, get a fresh Clone, so separate enumerations never share
			// current or state.
			if (threadId == Thread.CurrentThread.ManagedThreadId && state == 0)
			{
				state = 1;
				return this;
			}
			var duplicate = Clone();
			duplicate.state = 1;
			return duplicate;
		}

		public abstract Iterator<TSource> Clone();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		void IEnumerator.Reset() => throw new NotSupportedException();

		public abstract bool MoveNext();

	}

	public class SelectIfTypeEnumerableIterator<TType, TResult> : Iterator<object>
	{
		private IEnumerator<object>? enumerator;

		private Func<TType, TResult> selector;
		private IEnumerable<object> source;
		private Func<TType, bool>? predicate;

		public SelectIfTypeEnumerableIterator(IEnumerable<object> source, Func<TType, TResult> selector)
		{
			this.source = source;
			this.selector = selector;
		}

		public SelectIfTypeEnumerableIterator(IEnumerable<object> source, Func<TType, bool> predicate, Func<TType, TResult> selector)
		{
			this.source = source;
			this.selector = selector;
			this.predicate = predicate;
		}

		public override Iterator<object> Clone()
		{
			return new SelectIfTypeEnumerableIterator<TType, TResult>(source, predicate, selector);
		}

		public override void Dispose()
		{
			if (enumerator != null)
				enumerator.Dispose();
			enumerator = null!;
			base.Dispose();
		}

		public override bool MoveNext()
		{
			// The source is opened on the first MoveNext, not in GetEnumerator, so nothing is read
			// until enumeration actually begins.
			if (state == 1)
			{
				enumerator = source.GetEnumerator();
				state = 2;
			}

			if (state == 2)
			{
				if (predicate is not null)
				{
					while (enumerator!.MoveNext())
					{
						var item = enumerator.Current;
						var type = typeof(TType);
						// IsAssignableFrom on the runtime type lets derived types and interface
						// implementations count as TType; null never does and becomes current as
						// is.
						if (item != null
							&& type.IsAssignableFrom(item.GetType()))
						{
							if (predicate((TType)item))
							{
								current = selector((TType)item);
							}
							else
								continue;
						}
						else
							current = item;
						return true;
					}
				}
				else
				{
					if (enumerator!.MoveNext())
					{
						var item = enumerator.Current;
						if (item != null
							&& typeof(TType).IsAssignableFrom(item.GetType()))
						{
							current = selector((TType)item);
						}
						else
							current = item;
						return true;
					}
				}
				// Once the source is exhausted, Dispose releases its enumerator and sets state to
				// -1, so later MoveNext calls return false.
				Dispose();
			}
			return false;
		}
	}

	/// <summary>
	/// Same state handling as SelectIfTypeEnumerableIterator, but TType items are kept unchanged
	/// when predicate passes instead of being projected.
	/// </summary>
	public class WhereIfTypeEnumerableIterator<TType> : Iterator<object>
	{
		private IEnumerator<object>? enumerator;

		private Func<TType, bool> predicate;
		private IEnumerable<object> source;

		public WhereIfTypeEnumerableIterator(IEnumerable<object> source, Func<TType, bool> predicate)
		{
			this.source = source;
			this.predicate = predicate;
		}

		public override Iterator<object> Clone()
		{
			return new WhereIfTypeEnumerableIterator<TType>(source, predicate);
		}

		public override void Dispose()
		{
			if (enumerator != null)
				enumerator.Dispose();
			enumerator = null!;
			base.Dispose();
		}

		public override bool MoveNext()
		{
			if (state == 1)
			{
				enumerator = source.GetEnumerator();
				state = 2;
			}

			if (state == 2)
			{
				while (enumerator!.MoveNext())
				{
					var item = enumerator.Current;
					var type = typeof(TType);
					if (item != null
						&& type.IsAssignableFrom(item.GetType()))
					{
						if (predicate((TType)item))
						{
							current = item;
						}
						else
							continue;
					}
					else
						current = item;
					return true;
				}
				Dispose();
			}
			return false;
		}
	}


}
