/*
 * Extension helpers for sequences and collections: removing duplicates by key, finding a position
 * by value or predicate, bulk-filling an ObservableCollection or HashSet, a single-pass sample
 * standard deviation, and type-conditional projection and filtering over object sequences.
 * SelectIf and WhereIf check their arguments at call time and return iterator objects built on
 * Iterator<TSource>. Those objects act as their own enumerator, moving through the shared state
 * field from 0 (created) to 1 (handed out) to 2 (source open) to -1 (finished or disposed). In the
 * type-conditional methods, null elements and elements not assignable to TType pass through
 * unchanged; only TType elements are projected or tested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Lorvenex
{
    internal static class CollectionExtensions
    {
        /// <summary>
        /// Lazily yields the first element seen for each key, using the default comparer for TKey;
        /// for keys "a", "b", "a" the first two elements come out and the third is skipped. The
        /// seen set is created per enumeration, so enumerating the result twice starts afresh.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (var element in source)
            {
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// Deferred one-element sequence; a null item is still yielded once.
        /// </summary>
        public static IEnumerable<T> SingleItemAsEnumerable<T>(this T item)
        {
            yield return item;
        }

        /// <summary>
        /// Runs the action eagerly, in source order; a null source throws when foreach starts,
        /// since there is no guard here.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// Null collection or null items is a silent no-op; each item goes through Add, so
        /// observers get one change notification per item.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> data, IEnumerable<T> items)
        {
            if (data == null || items == null) return;

            foreach (var item in items)
            {
                data.Add(item);
            }
        }

        /// <summary>
        /// Items already in the set are ignored by HashSet.Add, so duplicates in items are not
        /// counted twice.
        /// </summary>
        public static void AddRange<T>(this HashSet<T> data, IEnumerable<T> items)
        {
            if (data == null || items == null) return;

            foreach (var item in items)
            {
                data.Add(item);
            }
        }

        public static void ClearAndAdd<T>(this ObservableCollection<T> data, IEnumerable<T> items)
        {
            // Clearing happens before the null check, so a null items argument still leaves the
            // collection empty rather than unchanged.
            data?.Clear();

            if (data == null || items == null) return;

            foreach (var item in items)
            {
                data.Add(item);
            }
        }

        public static void ClearAndAdd<T>(this ObservableCollection<T> data, T item)
        {
            // As with the sequence overload, a null item leaves the collection cleared and empty.
            data?.Clear();

            if (data == null || item == null) return;

            data.Add(item);
        }

        /// <summary>
        /// Zero-based position of the first element whose Equals matches; for [5, 7, 5] and 5 the
        /// result is 0. A null item returns -1 without scanning.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> list, T item)
        {
            if (list == null || item == null) return -1;
            var idx = 0;
            foreach (var cur in list)
            {
                if (cur.Equals(item)) return idx;
                idx++;
            }
            return -1;
        }

        /// <summary>
        /// Zero-based position of the first element the predicate accepts, or -1 when none does or
        /// either argument is null.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> list, Func<T, bool> predicate)
        {
            if (list == null || predicate == null) return -1;
            var idx = 0;
            foreach (var cur in list)
            {
                if (predicate(cur)) return idx;
                idx++;
            }
            return -1;
        }

        /// <summary>
        /// Sample standard deviation (divisor n - 1) via Welford's running update, computed in
        /// double and cast to float at the end. Example 2, 4, 6: after 4 the mean is 3 and sos is
        /// 2; after 6 the mean is 4 and sos is 8; the result is sqrt(8 / 2) = 2. Empty input
        /// throws.
        /// </summary>
        public static float StdDev(this IEnumerable<float> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            using (var curValue = source.GetEnumerator())
            {
                if (!curValue.MoveNext())
                {
                    throw new InvalidOperationException("No elements in the collection.");
                }

                // Seeding the mean with the first value and starting n at 1 lets the loop handle
                // only the remaining values.
                double avg = curValue.Current, sos = 0.0, stdev = 0.0;
                int n = 1;

                while (curValue.MoveNext())
                {
                    n++;
                    var delta = curValue.Current - avg;
                    avg += delta / n;
                    // Multiplying the deviation from the old mean by the deviation from the
                    // updated mean adds this value's share of the sum of squares without a second
                    // pass.
                    sos += delta * (curValue.Current - avg);
                }
                // A single value leaves n at 1, skipping the division by zero and returning 0.
                if (n > 1)
                {
                    stdev = Math.Sqrt(sos / (n - 1));
                }

                return (float)stdev;
            }
        }

        /// <summary>
        /// Argument checks run here at call time, not on first enumeration; results are handed out
        /// as object, so value-type TResult is boxed.
        /// </summary>
        public static IEnumerable<object> SelectIf<TType, TResult>(this IEnumerable<object> source, Func<TType, TResult> selector)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (selector == null) throw new ArgumentNullException(nameof(selector));

            return new SelectIfTypeEnumerableIterator<TType, TResult>(source, selector);
        }

        public static IEnumerable<object> SelectIf<TType>(this IEnumerable<object> source, Func<TType, object> selector)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (selector == null) throw new ArgumentNullException(nameof(selector));

            return new SelectIfTypeEnumerableIterator<TType, object>(source, selector);
        }

        /// <summary>
        /// Only selector is checked; a null predicate makes the iterator take its no-predicate
        /// branch, behaving like the two-argument overload.
        /// </summary>
        public static IEnumerable<object> SelectIf<TType>(this IEnumerable<object> source, Func<TType, bool> predicate, Func<TType, object> selector)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (selector == null) throw new ArgumentNullException(nameof(selector));

            return new SelectIfTypeEnumerableIterator<TType, object>(source, predicate, selector);
        }

        /// <summary>
        /// Keeps every null or non-TType element and each TType element the predicate accepts.
        /// </summary>
        public static IEnumerable<object> WhereIf<TType>(this IEnumerable<object> source, Func<TType, bool> predicate)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (predicate == null) throw new ArgumentNullException(nameof(predicate));

            return new WhereIfTypeEnumerableIterator<TType>(source, predicate);
        }
    }

    /// <summary>
    /// Combined enumerable and enumerator; the first GetEnumerator call on the creating thread
    /// returns this object itself, later or cross-thread calls get a fresh clone so their positions
    /// do not interfere.
    /// </summary>
    public abstract class Iterator<TSource> : IEnumerable<TSource>, IEnumerator<TSource>, IEnumerable, IEnumerator, IDisposable
    {
        /// <summary>
        /// Managed thread id captured at construction; only that thread may reuse this instance as
        /// its own enumerator.
        /// </summary>
        int threadId;
        /// <summary>
        /// 0 = not yet enumerated, 1 = enumerator handed out, 2 = source enumerator open, -1 =
        /// finished or disposed; derived MoveNext implementations drive the moves from 1 onward.
        /// </summary>
        internal int state;
        internal TSource current;

        public Iterator()
        {
            threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// Must return a new instance with the same source and delegates and state 0, since
        /// GetEnumerator sets its state to 1 directly.
        /// </summary>
        public abstract Iterator<TSource> Clone();

        /// <summary>
        /// Setting state to -1 makes MoveNext return false afterwards and forces GetEnumerator to
        /// clone instead of reusing this object.
        /// </summary>
        public virtual void Dispose()
        {
            current = default(TSource);
            state = -1;
        }

        public IEnumerator<TSource> GetEnumerator()
        {
            // Reuse only while state is still 0; once enumeration has begun or ended, a second
            // caller would otherwise share the position.
            if (threadId == System.Threading.Thread.CurrentThread.ManagedThreadId && state == 0)
            {
                state = 1;
                return this;
            }
            Iterator<TSource> duplicate = Clone();
            duplicate.state = 1;
            return duplicate;
        }

        public abstract bool MoveNext();

        public TSource Current
        {
            get { return current; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        Object IEnumerator.Current
        {
            get { return Current; }
        }

        /// <summary>
        /// Not supported; calling GetEnumerator again yields a fresh clone for a new pass.
        /// </summary>
        void IEnumerator.Reset()
        {
            throw new NotSupportedException();
        }
    }

    public class SelectIfTypeEnumerableIterator<TType, TResult> : Iterator<object>
    {
        IEnumerable<Object> source;
        Func<TType, TResult> selector;
        /// <summary>
        /// Null when built by the two-argument constructor; MoveNext checks it to choose its
        /// branch.
        /// </summary>
        Func<TType, bool> predicate;

        /// <summary>
        /// Opened on the first MoveNext call, not in the constructor, so nothing touches the source
        /// until enumeration starts.
        /// </summary>
        IEnumerator<Object> enumerator;

        public SelectIfTypeEnumerableIterator(IEnumerable<Object> source, Func<TType, TResult> selector)
        {
            this.source = source;
            this.selector = selector;
        }

        public SelectIfTypeEnumerableIterator(IEnumerable<Object> source, Func<TType, bool> predicate, Func<TType, TResult> selector)
        {
            this.source = source;
            this.selector = selector;
            this.predicate = predicate;
        }

        public override Iterator<object> Clone()
        {
            // Passing a possibly null predicate keeps the clone on the same branch as this
            // instance.
            return new SelectIfTypeEnumerableIterator<TType, TResult>(source, predicate, selector);
        }

        /// <summary>
        /// The source enumerator is released before base.Dispose resets state and current.
        /// </summary>
        public override void Dispose()
        {
            if (enumerator != null) enumerator.Dispose();
            enumerator = null;
            base.Dispose();
        }

        public override bool MoveNext()
        {
            // First call after GetEnumerator: open the source once and move to the reading state.
            if (state == 1)
            {
                enumerator = source.GetEnumerator();
                state = 2;
            }

            if (state == 2)
            {
                // Without a predicate each source element yields exactly one output; the while
                // returns on its first pass, so it acts as an if.
                if (predicate == null)
                {
                    while (enumerator.MoveNext())
                    {
                        var value = enumerator.Current;
                        // With TType string and selector s => s.Length, the source "ab", 3, null
                        // produces 2, 3, null: only assignable non-null values reach the selector.
                        if (value != null && typeof(TType).IsAssignableFrom(value.GetType()))
                        {
                            // The assignability check above guarantees the direct cast succeeds.
                            current = selector((TType)value);
                        }
                        else
                        {
                            current = value;
                        }

                        return true;
                    }
                }
                else
                {
                    // TType elements the predicate rejects are skipped and the loop reads on;
                    // other elements return immediately.
                    while (enumerator.MoveNext())
                    {
                        var value = enumerator.Current;
                        if (value != null && typeof(TType).IsAssignableFrom(value.GetType()))
                        {
                            if (predicate((TType)value))
                            {
                                current = selector((TType)value);
                                return true;
                            }
                        }
                        else
                        {
                            current = value;
                            return true;
                        }
                    }
                }
                // Reached when the source is exhausted; disposing sets state to -1 so later calls
                // return false without touching the source.
                Dispose();
            }
            return false;
        }
    }

    public class WhereIfTypeEnumerableIterator<TType> : Iterator<object>
    {
        IEnumerable<Object> source;
        Func<TType, bool> predicate;

        IEnumerator<Object> enumerator;

        public WhereIfTypeEnumerableIterator(IEnumerable<Object> source, Func<TType, bool> predicate)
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
            if (enumerator != null) enumerator.Dispose();
            enumerator = null;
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
                while (enumerator.MoveNext())
                {
                    var value = enumerator.Current;
                    // Short-circuiting means the predicate and cast run only for non-null TType
                    // values; with TType int and i => i > 0, the source 1, -1, "x" yields 1 and
                    // "x".
                    if (value == null || !typeof(TType).IsAssignableFrom(value.GetType()) || predicate((TType)value))
                    {
                        current = value;
                        return true;
                    }
                }
                // Exhausted source: release the enumerator and mark the iterator finished.
                Dispose();
            }
            return false;
        }
    }
}
