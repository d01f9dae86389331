/*
 * Lets a data value expose its children as a non-generic sequence, so callers see untyped
 * elements.
 */
using System.Collections;

namespace Lorvenex.Data
{
    public interface IDataValueChildrenProvider
    {
        IEnumerable GetChildren();
    }
}
