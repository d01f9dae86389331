/*
 * Declares a Cdecl callback type for native code and static fields to hold such delegates. A
 * delegate kept in a static field stays reachable, which any native function pointer made from it
 * requires.
 */
namespace Lorvenex.Instruments.Core.Wrapper
{
    using System;
    using System.Runtime.InteropServices;

    internal static class Handler
    {
        public static Action<uint, string, uint> StartWaitForEventAsyncHandler;
        public static AsyncCommunicationEventHandler StartWaitForEventAsyncDelegate;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void AsyncCommunicationEventHandler(uint receivedEvent, string identifier, uint parameter);
    }
}
