namespace Lorvenex.Instruments
{
    using Lorvenex.Data;
    using Lorvenex.Data.Communication;
    using Lorvenex.Instruments.InstrumentCommands;

    /// <summary>
    /// The instrument error. Raised when instrument error occurs.
    /// </summary>
    public class InstrumentMeasureCommandException : InstrumentCommandException
    {
        /// <summary>
        /// Gets the measure value.
        /// </summary>
        /// <value>The measure value.</value>
        public MeasureValue MeasureValue { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentMeasureCommandException"/> class.
        /// </summary>
        /// <param name="command">The instrument command.</param>
        /// <param name="error">The data command error.</param>
        /// <param name="measureValue">The measure value which holds the error.</param>
        /// <param name="commandResult">The data command communication result.</param>
        public InstrumentMeasureCommandException(InstrumentCommand command, DataCommandError error, MeasureValue measureValue, DataCommandResult commandResult) 
            : base(command, error, commandResult)
        {
            // Kept so handlers can inspect the measure value that came with the error, in addition
            // to the base command data.
            MeasureValue = measureValue;
        }
    }
}
