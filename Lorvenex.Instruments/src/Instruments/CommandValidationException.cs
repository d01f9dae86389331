/*
 * Defines the exception type for commands that fail validation; it only passes messages, inner
 * exceptions and serialized data on to Exception.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

#pragma warning disable 1591

namespace Lorvenex.Instruments
{
	public class CommandValidationException : Exception
	{
	    public CommandValidationException()
	    {
	    }

	    public CommandValidationException(string message)
	        : base(message)
	    {
	    }

	    public CommandValidationException(string message, Exception innerException)
	        : base(message, innerException)
	    {
	    }

	    /// <summary>
	    /// Deserialization constructor; it lets the exception be rebuilt from serialized data, with
	    /// base Exception restoring the message and inner exception.
	    /// </summary>
	    protected CommandValidationException(SerializationInfo info, StreamingContext context)
	        : base(info, context)
	    {
	    }
    }
}
