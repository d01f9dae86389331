namespace Lorvenex.Instruments.Pelt
{
    /// <summary>
    /// An instrument whose clock is read and set through its date-time commands.
    /// </summary>
    public interface IDateTimeInstrument
    {
        InstrumentDateTimeCommands DateTime { get; }
    }
}
