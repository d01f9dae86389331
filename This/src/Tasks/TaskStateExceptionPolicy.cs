/*
 * The error handler TaskState calls for a failed task; it forwards the state and exception to an
 * optional delegate, and subclasses can override HandleException.
 */
namespace This.Tasks;

using System ;

public class TaskStateExceptionPolicy
   {
    private readonly Action<TaskState, Exception>? action ;

    public TaskStateExceptionPolicy () { }

    public TaskStateExceptionPolicy(Action<TaskState, Exception>? action) { this.action = action ; }

    public virtual void HandleException ( TaskState state, Exception exception )
       {
        this.action?.Invoke(state , exception) ;
    }
}
