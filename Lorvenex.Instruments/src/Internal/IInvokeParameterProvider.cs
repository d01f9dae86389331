/*
 * Supplies the sequence of parameters for an invocation.
 */
using System.Collections.Generic;

namespace Lorvenex.Internal
{
    public interface IInvokeParameterProvider
    {
        IEnumerable<object> GetParameter();
    }
}
