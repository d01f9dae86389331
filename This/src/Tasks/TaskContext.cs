/*
 * Bundles a handler, its parameter, progress reporters and token into one object, passed as the
 * state argument of Task.Factory.StartNew in TaskCreator.
 */
namespace This.Tasks;

using System.Threading ;

public class TaskContext<THandler,TParameter>
   {
    public TaskProgress<string>? MessageProgress { get ; set ; }

    public TaskProgress<double>? ProgressProgress { get ; set ; }

    public THandler? TaskHandler { get ; set ; }

    public CancellationToken CancellationToken { get ; set ; }

    public TParameter? Parameter { get ; set ; }
}
