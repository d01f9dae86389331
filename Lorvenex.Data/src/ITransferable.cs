/*
 * Exposes read-only transfer metadata: a timestamp, a name and a change Guid.
 */
using System;

namespace Lorvenex.Data
{
    public interface ITransferable
    {
        DateTimeOffset Timestamp { get; }
        string Name { get; }
        Guid ChangeGuid { get; }
    }
}
