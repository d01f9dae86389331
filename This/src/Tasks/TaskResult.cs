/*
 * The outcome passed to TaskState.EndBusyTask; HasError is fixed at construction by whether an
 * exception was given, separately from IsCanceled.
 */
namespace This.Tasks;

using System ;

public class TaskResult
   {
    public bool IsCanceled { get ; private set ; }

    public bool HasError { get ; private set ; }

    public Exception? Exception { get ; private set ; }

    public TaskResult(bool isCanceled, Exception? exception)
       {
        this.IsCanceled = isCanceled ;
        this.Exception = exception ;
        this.HasError = this.Exception != null ;
    }
}
