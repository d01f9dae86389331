using System;
using System.Threading;
using This.Resources;

namespace This.Events
{
    /// <summary>
    /// Application-wide event hub; the container hands out one instance.
    /// </summary>
    public interface IEventAggregator
    {
    }

    /// <summary>
    /// Keeps the synchronization context of the UI thread it was created on, so it must be
    /// created there.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly SynchronizationContext uiContext;

        public EventAggregator()
        {
            uiContext = SynchronizationContext.Current ?? throw new InvalidOperationException(Strings.EventAggregatorNotConstructedOnUIThread);
        }
    }
}
