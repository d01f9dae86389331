using System;

namespace Lorvenex.Internal
{
    /// <summary>
    /// Ambient value of type T for the current thread: a new scope makes its value Current until it
    /// is disposed, then the value of the enclosing scope is current again.
    /// </summary>
    public sealed class Scope<T> : IDisposable where T : class
    {
        [ThreadStatic]
        private static Scope<T> top;

        private readonly Scope<T> outer;
        private bool disposed;

        public Scope(T value)
        {
            Value = value;
            outer = top;
            top = this;
        }

        public T Value { get; }

        public static T Current => top?.Value;

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            if (top == this)
                top = outer;
        }
    }
}
