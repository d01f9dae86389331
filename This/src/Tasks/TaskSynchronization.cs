/*
 * Posts delegates to one SynchronizationContext, captured once in TaskProgressStatics and shared
 * with TaskProgress. The Send overloads pack up to three arguments into a Tuple for the post's
 * state object and unpack them in the callback.
 */
namespace This.Tasks;

using System ;
using System.Threading ;

public class TaskSynchronization
   {
    public SynchronizationContext Context { get ; private set ; }

    public TaskSynchronization() { this.Context = TaskProgressStatics.DefaultContext ; }

    public void Send ( Action? handler )
    {
        // Post queues the handler and returns at once without waiting for it; a null handler is
        // still posted and does nothing.
        this.Context.Post(State =>
           {
            if ( handler != null )
                handler() ;
        } , null) ;
    }

    public void Send<T> ( T args, Action<T>? handler )
    {
        this.Context.Post(state =>
           {
            T args = ( T )state! ;
            if ( handler != null )
                handler(args) ;
        } , args) ;
    }

    public void Send<T1, T2> ( T1 arg1, T2 arg2, Action<T1, T2>? handler )
    {
        this.Context.Post(state =>
           {
            // The cast matches the Tuple.Create call below, which infers Tuple<T1, T2> from the
            // generic arguments.
            var args = ( Tuple<T1, T2> )state! ;
            if ( handler != null )
                handler(args.Item1 , args.Item2) ;
        } , Tuple.Create(arg1 , arg2)) ;
    }

    public void Send<T1, T2, T3> ( T1 arg1, T2 arg2, T3 arg3, Action<T1, T2, T3>? handler )
    {
        this.Context.Post(state =>
           {
            var args = ( Tuple<T1, T2, T3> )state! ;
            if ( handler != null )
                handler(args.Item1 , args.Item2 , args.Item3) ;
        } , Tuple.Create(arg1 , arg2 , arg3)) ;
    }

    internal static class TaskProgressStatics
    {
        /// <summary>
        /// Captured once, from the context current on the thread that triggers type initialization;
        /// if none is set, a plain SynchronizationContext posts callbacks to the thread pool.
        /// </summary>
        internal static readonly SynchronizationContext DefaultContext = SynchronizationContext.Current ?? new SynchronizationContext() ;
    }
}
