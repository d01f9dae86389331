namespace This.ServiceLocation ;

using System ;

/// <summary>
/// A plain exception type with the three standard constructors. It carries no extra data beyond the
/// message and the inner exception.
/// </summary>
public class ActivationException : Exception
   {
    /// <summary>
    /// Initializes a new instance of the <see cref="ActivationException"/> class.
    /// </summary>
    public ActivationException() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ActivationException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    public ActivationException ( string message ) : base(message) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ActivationException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="innerException">The inner exception.</param>
    public ActivationException( string message, Exception innerException ) : base(message , innerException) { }
}
