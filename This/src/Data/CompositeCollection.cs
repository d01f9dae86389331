using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace This.Data
{
    /// <summary>
    /// Read-only sequence of the items of several collections, one after the other, read afresh on
    /// every enumeration.
    /// </summary>
    public class CompositeCollection<T> : IEnumerable<T>
    {
        private readonly IEnumerable<T>[] collections;

        public CompositeCollection(params IEnumerable<T>[] collections)
        {
            this.collections = collections ?? new IEnumerable<T>[0];
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.collections.Where(c => c != null).SelectMany(c => c).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
