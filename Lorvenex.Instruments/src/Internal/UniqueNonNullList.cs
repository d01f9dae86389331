/*
 * Wraps an inner List<T> and guards only the three ways items enter it: Add, Insert and the
 * indexer setter. Each of them rejects null and scans the whole list for an item whose exact
 * GetType matches. Reading, counting, copying and removal pass straight through to the inner list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Internal
{
    /// <summary>
    /// List that rejects null items and allows at most one item of each runtime type, not counting
    /// equal values.
    /// </summary>
    internal class UniqueNonNullList<T> : IList<T>
    {
        /// <summary>
        /// Every member forwards to this list, so the type rule holds only because items reach it
        /// solely through the guarded members.
        /// </summary>
        private IList<T> listImplementation;

        public UniqueNonNullList()
        {
            this.listImplementation = new List<T>();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.listImplementation.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.listImplementation.GetEnumerator();
        }

        public void Add(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // The comparison is exact: a derived-type item can sit beside a base-type item, but a
            // second distinct instance of the same type is refused.
            if (this.listImplementation.Any(c => item.GetType() == c.GetType()))
            {
                throw new ArgumentException(string.Format("Command of type {0} already added.", item.GetType()));
            }

            this.listImplementation.Add(item);
        }

        public void Clear()
        {
            this.listImplementation.Clear();
        }

        public bool Contains(T item)
        {
            // Contains, IndexOf and Remove use the normal equality of the items, not the
            // uniqueness by type.
            return this.listImplementation.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.listImplementation.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removing an item frees its type, so another instance of that type can be added
        /// afterwards.
        /// </summary>
        public bool Remove(T item)
        {
            return this.listImplementation.Remove(item);
        }

        public int Count
        {
            get { return this.listImplementation.Count; }
        }

        public bool IsReadOnly
        {
            get { return this.listImplementation.IsReadOnly; }
        }

        public int IndexOf(T item)
        {
            return this.listImplementation.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // The check runs before inserting, so a rejected item leaves the list unchanged; the
            // index itself is validated later by the inner list.
            if (this.listImplementation.Any(c => item.GetType() == c.GetType()))
            {
                throw new ArgumentException(string.Format("Command of type {0} already added.", item.GetType()));
            }

            this.listImplementation.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            this.listImplementation.RemoveAt(index);
        }


        public T this[int index]
        {
            get
            {
                return this.listImplementation[index];
            }
            // The indexer's setter replaces the item at the index, and it fails if the same type is
            // already present at another index.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Skipping the slot being replaced lets an item be swapped for one of its own
                // type; for example, with [A, B], setting index 0 to a new A passes, while setting
                // index 1 to an A throws.
                if (this.listImplementation.Where((c, i) => i != index).Any(c => value.GetType() == c.GetType()))
                {
                    throw new ArgumentException(string.Format("Command of type {0} already added.", value.GetType()));
                }

                this.listImplementation[index] = value;
            }
        }

    }
}
