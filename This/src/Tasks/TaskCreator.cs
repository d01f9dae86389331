/*
 * Starts background work on a TaskState and keeps its busy count balanced. Each RunAsync overload
 * packs the handler, optional parameter, progress reporters and token into a TaskContext. It makes
 * the state indeterminate unless a double reporter is passed, calls BeginBusyTask, starts the
 * matching AsyncAwait worker with Task.Factory.StartNew, and adds a continuation that sends a
 * TaskResult to EndBusyTask. RunAsyncTask overloads run an async function with Task.Run and await
 * AwaitAndEnd, which reports the result the same way. Keyed overloads take tokens from the state's
 * CancellationTokenStore, so a new run under a key cancels the earlier one unless
 * dontCancelPrevious is true.
 */
namespace This.Tasks;

using System ;
using System.Threading ;
using System.Threading.Tasks ;

public static class TaskCreator
   {
    // These overloads here are using the ThreadPool approach with actual handler. 

    public static void RunAsync(this TaskState state, Action<TaskProgress<double> , TaskProgress<string> , CancellationToken> handler, object cancelTokenKey)
       {
        // Cancels any run still holding this key before handing out a fresh token, so only the
        // newest run under the key sees an uncancelled token.
        CancellationToken token = state.CancellationTokens.CancelAndCreateToken(cancelTokenKey) ;

        // The context type has to match the pattern in AsyncAwait1 exactly, with object as
        // TParameter; on a mismatch the worker returns without calling the handler, though the
        // busy count is still released by the continuation.
        TaskContext<Action<TaskProgress<double> , TaskProgress<string> , CancellationToken> , object?> context = new ()
           {
            MessageProgress = new TaskProgress<string>(state.ReportBusyMessage) , ProgressProgress = new TaskProgress<double>(state.ReportProgress) , CancellationToken = token , TaskHandler = handler ,
        } ;


        // A double progress reporter is passed, so the indicator starts determinate; BeginBusyTask
        // runs before the task starts, so the count is raised before any EndBusyTask for this task
        // can be posted.
        state.IsIndeterminate = false ;
        state.BeginBusyTask() ;

        // Passing the token to StartNew means a token already cancelled leaves the handler unrun
        // and the task Canceled; the continuation still reports, so the busy entry is released
        // either way.
        Task task = Task.Factory.StartNew(AsyncAwait1<object> , context , token) ;
        // EndBusyTask reaches the state through TaskProgress, which posts it to
        // TaskProgressStatics.DefaultContext instead of running it on the continuation's pool
        // thread.
        TaskProgress<TaskResult> endBusy = new (state.EndBusyTask) ;

        // ContinueWith with no options runs after success, fault or cancellation, so each started
        // task ends its busy entry exactly once.
        task.ContinueWith(t => HandleTaskFinished(t , endBusy)) ;
    }

    public static void RunAsync<TParameter>(this TaskState state, Action<TaskProgress<double> , TaskProgress<string> , CancellationToken , TParameter> handler, object cancelTokenKey, TParameter parameter, bool dontCancelPrevious = false)
       {
        // With dontCancelPrevious true, an earlier run under the key keeps its source and both
        // runs share one token, so a later Cancel on that key stops both.
        CancellationToken token = dontCancelPrevious ? state.CancellationTokens.GetOrCreateToken(cancelTokenKey) : state.CancellationTokens.CancelAndCreateToken(cancelTokenKey) ;

        TaskContext<Action<TaskProgress<double> , TaskProgress<string> , CancellationToken , TParameter> , TParameter> context = new ()
           {
            MessageProgress = new TaskProgress<string>(state.ReportBusyMessage) , ProgressProgress = new TaskProgress<double>(state.ReportProgress) , CancellationToken = token ,

            TaskHandler = handler , Parameter = parameter ,
        } ;

        state.IsIndeterminate = false ;
        state.BeginBusyTask() ;

        Task task = Task.Factory.StartNew(AsyncAwait1a<TParameter> , context , token) ;
        TaskProgress<TaskResult> endBusy = new (state.EndBusyTask) ;

        task.ContinueWith(t => HandleTaskFinished(t , endBusy)) ;
    }

    /// <summary>
    /// No token is created here, so this run cannot be cancelled through the store; the context
    /// keeps a default token and StartNew gets none.
    /// </summary>
    public static void RunAsync(this TaskState state, Action<TaskProgress<double> , TaskProgress<string>> handler)
       {
        TaskContext<Action<TaskProgress<double> , TaskProgress<string>> , object?> context = new ()
           {
            MessageProgress = new TaskProgress<string>(state.ReportBusyMessage) , ProgressProgress = new TaskProgress<double>(state.ReportProgress) ,


            TaskHandler = handler ,
        } ;

        state.IsIndeterminate = false ;
        state.BeginBusyTask() ;

        Task task = Task.Factory.StartNew(AsyncAwait2<object> , context) ;
        TaskProgress<TaskResult> endBusy = new (state.EndBusyTask) ;

        task.ContinueWith(t => HandleTaskFinished(t , endBusy)) ;
    }

    public static void RunAsync<TParameter>(this TaskState state, Action<TaskProgress<double> , TaskProgress<string> , TParameter> handler, TParameter parameter)
       {
        TaskContext<Action<TaskProgress<double> , TaskProgress<string> , TParameter> , TParameter> context = new ()
           {
            MessageProgress = new TaskProgress<string>(state.ReportBusyMessage) , ProgressProgress = new TaskProgress<double>(state.ReportProgress) ,


            TaskHandler = handler , Parameter = parameter ,
        } ;

        state.IsIndeterminate = false ;
        state.BeginBusyTask() ;

        Task task = Task.Factory.StartNew(AsyncAwait2a<TParameter> , context) ;
        TaskProgress<TaskResult> endBusy = new (state.EndBusyTask) ;

        task.ContinueWith(t => HandleTaskFinished(t , endBusy)) ;
    }

    public static void RunAsync(this TaskState state, Action<TaskProgress<string> , CancellationToken> handler, object cancelTokenKey)
       {
        CancellationToken token = state.CancellationTokens.CancelAndCreateToken(cancelTokenKey) ;

        TaskContext<Action<TaskProgress<string> , CancellationToken> , object?> context = new ()
           {
            MessageProgress = new TaskProgress<string>(state.ReportBusyMessage) , CancellationToken = token ,

            TaskHandler = handler ,
        } ;

        // Only a message reporter is passed, so the state shows an indeterminate busy indicator
        // for the whole run.
        state.IsIndeterminate = true ;
        state.BeginBusyTask() ;

        Task task = Task.Factory.StartNew(AsyncAwait3<object> , context , token) ;
        TaskProgress<TaskResult> endBusy = new (state.EndBusyTask) ;

        task.ContinueWith(t => HandleTaskFinished(t , endBusy)) ;
    }

    public static void RunAsync<TParameter>(this TaskState state, Action<TaskProgress<string> , CancellationToken , TParameter> handler, object cancelTokenKey, TParameter parameter, bool dontCancelPrevious = false)
       {
        // Same key handling as the double-progress overload: true shares the existing token, false
        // cancels the earlier run and issues a new one.
        CancellationToken token = dontCancelPrevious ? state.CancellationTokens.GetOrCreateToken(cancelTokenKey) : state.CancellationTokens.CancelAndCreateToken(cancelTokenKey) ;

        TaskContext<Action<TaskProgress<string> , CancellationToken , TParameter> , TParameter> context = new ()
           {
            MessageProgress = new TaskProgress<string>(state.ReportBusyMessage) , CancellationToken = token ,

            TaskHandler = handler , Parameter = parameter ,
        } ;

        state.IsIndeterminate = true ;
        state.BeginBusyTask() ;

        Task task = Task.Factory.StartNew(AsyncAwait3a<TParameter> , context , token) ;
        TaskProgress<TaskResult> endBusy = new (state.EndBusyTask) ;

        task.ContinueWith(t => HandleTaskFinished(t , endBusy)) ;
    }

    public static void RunAsync(this TaskState state, Action<TaskProgress<string>> handler)
       {
        TaskContext<Action<TaskProgress<string>> , object?> context = new ()
           {
            MessageProgress = new TaskProgress<string>(state.ReportBusyMessage) ,


            TaskHandler = handler ,
        } ;

        state.IsIndeterminate = true ;
        state.BeginBusyTask() ;

        Task task = Task.Factory.StartNew(AsyncAwait4<object> , context) ;
        TaskProgress<TaskResult> endBusy = new (state.EndBusyTask) ;

        task.ContinueWith(t => HandleTaskFinished(t , endBusy)) ;
    }

    public static void RunAsync<TParameter>(this TaskState state, Action<TaskProgress<string> , TParameter> handler, TParameter parameter)
       {
        TaskContext<Action<TaskProgress<string> , TParameter> , TParameter> context = new ()
           {
            MessageProgress = new TaskProgress<string>(state.ReportBusyMessage) ,


            TaskHandler = handler , Parameter = parameter ,
        } ;

        state.IsIndeterminate = true ;
        state.BeginBusyTask() ;

        Task task = Task.Factory.StartNew(AsyncAwait4a<TParameter> , context) ;
        TaskProgress<TaskResult> endBusy = new (state.EndBusyTask) ;

        task.ContinueWith(t => HandleTaskFinished(t , endBusy)) ;
    }

    public static void RunAsync<TParameter>(this TaskState state, Action<TParameter> handler, TParameter parameter)
       {
        TaskContext<Action<TParameter> , TParameter> context = new ()
           {
            MessageProgress = new TaskProgress<string>(state.ReportBusyMessage) ,


            TaskHandler = handler , Parameter = parameter ,
        } ;

        // The handler receives only its parameter, so nothing can report progress and the
        // indicator stays indeterminate until the task ends.
        state.IsIndeterminate = true ;
        state.BeginBusyTask() ;

        Task task = Task.Factory.StartNew(AsyncAwait5<TParameter> , context) ;
        TaskProgress<TaskResult> endBusy = new (state.EndBusyTask) ;

        task.ContinueWith(t => HandleTaskFinished(t , endBusy)) ;
    }

    /// <summary>
    /// Unwraps the AggregateException of a faulted task to its first inner exception; a cancelled
    /// or successful task has a null Exception, so HasError is false. Example: a handler throwing
    /// InvalidOperationException gives HasError true carrying that exception.
    /// </summary>
    private static void HandleTaskFinished(Task t, TaskProgress<TaskResult> endProgress)
        => endProgress.Report(new TaskResult(t.IsCanceled , t.Exception?.InnerException)) ;

    /// <summary>
    /// Runs on a pool thread; the pattern check recovers the typed context from the object state,
    /// and the null-forgiving reads rely on RunAsync having set the handler and both reporters.
    /// </summary>
    private static void AsyncAwait1<TParameter>(object? state)
       {
        // When the state is another context type, the method returns normally and the task counts
        // as successful.
        if ( state is not TaskContext<Action<TaskProgress<double> , TaskProgress<string> , CancellationToken> , TParameter> ctx )
            return ;

        ctx.TaskHandler!.Invoke(ctx.ProgressProgress! , ctx.MessageProgress! , ctx.CancellationToken) ;
    }

    private static void AsyncAwait1a<TParameter>(object? state)
       {
        // TParameter appears both in the handler's last argument and as the context's second type
        // argument, matching how the second RunAsync overload builds its context.
        if ( state is not TaskContext<Action<TaskProgress<double> , TaskProgress<string> , CancellationToken , TParameter> , TParameter> ctx )
            return ;

        ctx.TaskHandler!.Invoke(ctx.ProgressProgress! , ctx.MessageProgress! , ctx.CancellationToken , ctx.Parameter!) ;
    }

    private static void AsyncAwait2<TParameter>(object? state)
       {
        if ( state is not TaskContext<Action<TaskProgress<double> , TaskProgress<string>> , TParameter> ctx )
            return ;

        ctx.TaskHandler!.Invoke(ctx.ProgressProgress! , ctx.MessageProgress!) ;
    }

    private static void AsyncAwait2a<TParameter>(object? state)
       {
        if ( state is not TaskContext<Action<TaskProgress<double> , TaskProgress<string> , TParameter> , TParameter> ctx )
            return ;

        ctx.TaskHandler!.Invoke(ctx.ProgressProgress! , ctx.MessageProgress! , ctx.Parameter!) ;
    }

    private static void AsyncAwait3<TParameter>(object? state)
       {
        if ( state is not TaskContext<Action<TaskProgress<string> , CancellationToken> , TParameter> ctx )
            return ;

        ctx.TaskHandler!.Invoke(ctx.MessageProgress! , ctx.CancellationToken) ;
    }

    private static void AsyncAwait3a<TParameter>(object? state)
       {
        if ( state is not TaskContext<Action<TaskProgress<string> , CancellationToken , TParameter> , TParameter> ctx )
            return ;

        ctx.TaskHandler!.Invoke(ctx.MessageProgress! , ctx.CancellationToken , ctx.Parameter!) ;
    }

    private static void AsyncAwait4<TParameter>(object? state)
       {
        if ( state is not TaskContext<Action<TaskProgress<string>> , TParameter> ctx )
            return ;

        ctx.TaskHandler!.Invoke(ctx.MessageProgress!) ;
    }

    private static void AsyncAwait4a<TParameter>(object? state)
       {
        if ( state is not TaskContext<Action<TaskProgress<string> , TParameter> , TParameter> ctx )
            return ;

        ctx.TaskHandler!.Invoke(ctx.MessageProgress! , ctx.Parameter!) ;
    }

    private static void AsyncAwait5<TParameter>(object? state)
       {
        // A reference-type parameter given as null is passed on as null despite the null-forgiving
        // operator; the handler must cope with that.
        if ( state is not TaskContext<Action<TParameter> , TParameter> ctx )
            return ;

        ctx.TaskHandler!.Invoke(ctx.Parameter!) ;
    }

    /// <summary>
    /// Reports the task's outcome to EndBusyTask once, whether it ran to completion, faulted or was
    /// cancelled.
    /// </summary>
    private static async Task AwaitAndEnd ( TaskState state, Task task )
    {
        // Progress captures SynchronizationContext.Current when it is constructed, so EndBusyTask
        // goes to the context current when AwaitAndEnd starts, not TaskProgress's shared default
        // context.
        IProgress<TaskResult> endTask = new Progress<TaskResult>(state.EndBusyTask) ;

        try
           {
            // Awaiting rethrows the first inner exception of a faulted task, or an
            // OperationCanceledException for a cancelled one; the catch below turns both into a
            // report instead of letting them escape.
            await task ;
            // Reached only on success, so IsCanceled is false and Exception null, giving a result
            // without error.
            endTask.Report(new TaskResult(task.IsCanceled , task.Exception?.InnerException)) ;
        }
        catch ( Exception )
           {
            // The task is complete here, so a faulted task reports its inner exception and a
            // cancelled one reports IsCanceled true with no exception.
            endTask.Report(new TaskResult(task.IsCanceled , task.Exception?.InnerException)) ;
        }
    }

    // Overload with only a Func<Task>
    public static async Task RunAsyncTask ( this TaskState state, Func<Task> taskFunction )
    {
        // Exceptions from the work are caught in AwaitAndEnd and not rethrown, so the returned
        // Task completes after the result has been posted toward EndBusyTask.
        state.IsIndeterminate = true ;
        state.BeginBusyTask() ;

        // Task.Run unwraps the Task returned by the function, so the await covers all of the
        // function's asynchronous work, not only its synchronous start.
        Task task = Task.Run(taskFunction) ;
        await AwaitAndEnd(state , task) ;
    }

// Overload with Func<CancellationToken, Task>
    public static async Task RunAsyncTask ( this TaskState state, Func<CancellationToken, Task> taskFunction, CancellationToken cancellationToken = default )
    {
        state.IsIndeterminate = true ;
        state.BeginBusyTask() ;

        // The token goes to both Task.Run and the function; if it is already cancelled, Task.Run
        // cancels before the function runs and the state still gets a cancelled result.
        Task task = Task.Run(() => taskFunction(cancellationToken) , cancellationToken) ;
        await AwaitAndEnd(state , task) ;
    }

// Overload with Func<IProgress<double>, IProgress<string>, CancellationToken, Task>
    public static async Task RunAsyncTask ( this TaskState state, Func<IProgress<double>, IProgress<string>, CancellationToken, Task> taskFunction, CancellationToken cancellationToken = default )
    {
        state.IsIndeterminate = false ;
        state.BeginBusyTask() ;

        // Both reporters capture the calling thread's SynchronizationContext, so reports from the
        // worker reach ReportBusyMessage and ReportProgress on that context.
        Progress<string> progressMessage = new (state.ReportBusyMessage) ;
        Progress<double> progress = new (state.ReportProgress) ;

        Task task = Task.Run(() => taskFunction(progress , progressMessage , cancellationToken) , cancellationToken) ;
        await AwaitAndEnd(state , task) ;
    }

// Overload with Func<IProgress<string>, CancellationToken, Task>
    public static async Task RunAsyncTask ( this TaskState state, Func<IProgress<string>, CancellationToken, Task> taskFunction, CancellationToken cancellationToken = default )
    {
        state.IsIndeterminate = true ;
        state.BeginBusyTask() ;

        Progress<string> progressMessage = new (state.ReportBusyMessage) ;
        Task task = Task.Run(() => taskFunction(progressMessage , cancellationToken) , cancellationToken) ;
        await AwaitAndEnd(state , task) ;
    }


// Overload with Func<CancellationToken, IProgress<double>, Task>
    public static async Task RunAsyncTask ( this TaskState state, Func<CancellationToken, IProgress<double>, Task> taskFunction, CancellationToken cancellationToken = default )
    {
        // Starts determinate because the function receives a double reporter, unlike the
        // message-only overload above.
        state.IsIndeterminate = false ;
        state.BeginBusyTask() ;

        Progress<double> progress = new (state.ReportProgress) ;
        Task task = Task.Run(() => taskFunction(cancellationToken , progress) , cancellationToken) ;
        await AwaitAndEnd(state , task) ;
    }
}
