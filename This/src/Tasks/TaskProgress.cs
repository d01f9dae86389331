namespace This.Tasks;

using System ;
using System.Threading ;

/// <summary>
/// Posts every report to the shared default context, so the handler runs there later and Report
/// returns at once.
/// </summary>
public class TaskProgress<T> : IProgress<T>
   {
    private readonly SynchronizationContext synchronizationContext ;
    private readonly Action<T>? handler ;

    // needed to know if message were reported, because last sent to the UI is usually for cleaning, and shouldnt always be displayed.
    public bool IsModified { get ; set ; }

    public TaskProgress ( Action<T>? handler )
       {
        this.handler = handler ;
        this.synchronizationContext = TaskSynchronization.TaskProgressStatics.DefaultContext ;
    }

    public void Report ( T args )
       {
        // Set before posting, so it is already true when Report returns, even though the handler
        // has not run yet.
        this.IsModified = true ;
        this.synchronizationContext.Post(this.InvokeHandler , args) ;
    }

    private void InvokeHandler ( object? state )
       {
        T args = ( T )state! ;
        // A null handler is allowed; the report is then only marked as modified.
        this.handler?.Invoke(args) ;
    }
}
