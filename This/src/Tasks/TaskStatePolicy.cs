/*
 * Hooks that TaskState runs from BeginBusyTask and EndBusyTask, each forwarding to an optional
 * delegate passed to the constructor. With the parameterless constructor both hooks do nothing;
 * subclasses can override either method.
 */
namespace This.Tasks;

using System ;

public class TaskStatePolicy
{
    private Action<TaskState, TaskResult?>? endAction;
    private Action<TaskState>? beginAction;

    public TaskStatePolicy()
    {
        
    }
    
    public TaskStatePolicy(Action<TaskState>? beginAction, Action<TaskState, TaskResult?>? endAction)
    {
        this.beginAction = beginAction;
        this.endAction = endAction;
    }
    
    public virtual void OnBeginTask(TaskState state)
    {
        if (this.beginAction != null)
            this.beginAction(state);
    }

    public virtual void OnEndTask(TaskState state, TaskResult result)
    {
        if (this.endAction != null)
            this.endAction(state, result);
    }
}
