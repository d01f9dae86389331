/*
 * Event arguments that carry the exception passed to the constructor.
 */
using System.Net.Http.Json;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments;

public class DCLWrapperErrorEventArgs(Exception exception) : EventArgs
{
    public Exception Exception { get; private set; } = exception;
}
