/*
 * An ApplicationException that also records the name of the failed operation, set by both
 * constructors along with the message.
 */
namespace This.Tasks;

using System ;

public class TaskException : ApplicationException
{
    public string? OperationName { get ; set ; }

    public TaskException(string operationName, string message, Exception innerException) : base(message , innerException) { this.OperationName = operationName ; }

    public TaskException ( string operationName, string message ) : base(message) { this.OperationName = operationName ; }
}
