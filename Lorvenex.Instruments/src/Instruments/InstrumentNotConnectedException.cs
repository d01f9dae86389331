namespace Lorvenex.Instruments
{
    using Lorvenex.Data.Communication;

    /// <summary>
    /// Exception raised on operations with a not yet connected instrument.
    /// </summary>
    public class InstrumentNotConnectedException : InstrumentException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentNotConnectedException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public InstrumentNotConnectedException(string message) : base(message)
        {
        }
    }
}
