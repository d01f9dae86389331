/*
 * Pairs a parsed header with its payload bytes.
 */
namespace Lorvenex.Instruments
{
    internal readonly record struct Lorvenex3ProtocolMessage(Lorvenex3ProtocolHeader Header, ReadOnlyMemory<byte> Data)
    {

    }
}
