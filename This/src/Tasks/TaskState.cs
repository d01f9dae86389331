/*
 * Counts running background tasks and exposes busy, progress and message properties with change
 * notification for binding. BeginBusyTask and EndBusyTask must be called in pairs. The first
 * raises the count and TaskToken, notifies listeners and runs the begin policy. The second lowers
 * the count, resets progress when the last task ends, refreshes command state, runs the end
 * policy, and passes any error to the logger and exception policy. ReportProgress and
 * ReportBusyMessage are the targets of the reporters TaskCreator creates.
 */
namespace This.Tasks;

using System ;
using System.Windows.Input ;

using This.Logging ;
using This.ViewModels ;

public class TaskState : NotificationObject
   {
    private double progress ;
    private string busyMessage ;
    private bool isIndeterminate ;
    private bool reportsAsApplicationMessage ;
    /// <summary>
    /// Changed only under taskCountLock in BeginBusyTask and EndBusyTask; IsBusy is derived from
    /// it, so each BeginBusyTask needs exactly one EndBusyTask or IsBusy stays wrong.
    /// </summary>
    private int runningTasks ;
    private readonly object taskCountLock = new object();
   
    private readonly ILoggerFacade logger ;

    public TaskState ()
    {
        this.logger = LoggerManagerFacade.CreateLogger(this.GetType()) ;

        this.ExceptionPolicy = new TaskStateExceptionPolicy() ;
        this.Synchronization = new TaskSynchronization() ;
    }

    public TaskSynchronization Synchronization { get ; }

    public TaskStateExceptionPolicy ExceptionPolicy { get ; set ; }

    public TaskStatePolicy TaskPolicy { get ; set ; }

    public event EventHandler? IsBusyChanged ;

    public bool IsBusy { get { return this.RunningTasks > 0 ; } }

    public bool IsReady { get { return !this.IsBusy ; } }

    public double Progress { get { return this.progress ; } set { this.SetProperty(value , ref this.progress , nameof(Progress)) ; } }

    public string BusyMessage { get { return this.busyMessage ; } set { this.SetProperty(value , ref this.busyMessage , nameof(this.BusyMessage)) ; } }

    public bool IsIndeterminate { get { return this.isIndeterminate ; } set { this.SetProperty(value , ref this.isIndeterminate , nameof(this.IsIndeterminate)) ; } }

    public bool ReportsAsApplicationMessage
       {
        get { return this.reportsAsApplicationMessage ; }
        set { this.SetProperty(value , ref this.reportsAsApplicationMessage , nameof(this.ReportsAsApplicationMessage)) ; }
    }

    public int RunningTasks
       {
        get { return this.runningTasks ; }
        private set
           {
            // Allow it in case a task start after. 
            if ( this.runningTasks == value )
                return ;
            this.runningTasks = value ;
        }
    }

    /// <summary>
    /// Raised by each BeginBusyTask outside the lock; starting at 1, it reads 2 after the first
    /// task begins.
    /// </summary>
    public long TaskToken { get; set; } = 1;  // Token unique pour chaque tâche

    public CancellationTokenStore CancellationTokens { get { return this.lazyCancellationTokens.Value ; } }

    /// <summary>
    /// Created on first access to CancellationTokens using the store's parameterless constructor.
    /// </summary>
    private readonly Lazy<CancellationTokenStore> lazyCancellationTokens = new () ;

    public void BeginBusyTask ()
    {
        lock (taskCountLock)
        {
            this.RunningTasks++ ;
        }
        this.TaskToken++ ;

        this.RaisePropertyChanged("RunningTasks") ;
        this.RaisePropertyChanged("IsBusy") ;
        this.RaisePropertyChanged("IsReady") ;

        this.IsBusyChanged?.Invoke(this , EventArgs.Empty) ;

        // TaskPolicy has no default, so the begin hook runs only if a policy was assigned.
        this.TaskPolicy?.OnBeginTask(this) ;
    }

    public void EndBusyTask ( TaskResult result )
       {
        lock (taskCountLock)
        {
            this.RunningTasks -= 1 ;
        }

        this.RaisePropertyChanged("RunningTasks") ;
        this.RaisePropertyChanged("IsBusy") ;
        this.RaisePropertyChanged("IsReady") ;

        this.IsBusyChanged?.Invoke(this , EventArgs.Empty) ;

        // Progress and the indeterminate flag are reset only when the last running task ends; with
        // two tasks running, ending one leaves them as they are.
        if ( !this.IsBusy )
           {
            // Set default values.
            this.IsIndeterminate = false ;
            this.Progress = 0 ;
        }

        // update commands visual state
        CommandManager.InvalidateRequerySuggested() ;

        // The end policy runs before error logging and the exception policy and receives the same
        // TaskResult.
        this.TaskPolicy?.OnEndTask(this , result) ;

        if ( result.HasError && this.logger.IsErrorEnabled )
            this.logger.Error(result.Exception , "Task error occurred.") ;

        // HasError is true only when an exception was given, so a cancelled task without one skips
        // both logging and the exception policy.
        if ( result.HasError )
            this.ExceptionPolicy?.HandleException(this , result.Exception) ;
    }

    public void ReportBusyMessage ( string message )
       {
        // invokes progress changed
        this.BusyMessage = message ;
    }

    /// <summary>
    /// A reported value switches an indeterminate indicator to determinate; the value is stored as
    /// given, without range checking.
    /// </summary>
    public void ReportProgress ( double progress )
       {
        // reset IsIndeterminate if necessary because now we are reporting progress
        if ( this.IsIndeterminate )
            this.IsIndeterminate = false ;

        // invokes progress change
        this.Progress = progress ;
    }
}
