/*
 * Exposes a read-only System.Version for an object that carries one.
 */
using System;

namespace Lorvenex.Data
{
    public interface IVersioned
    {
        Version Version { get; }
    }
}
