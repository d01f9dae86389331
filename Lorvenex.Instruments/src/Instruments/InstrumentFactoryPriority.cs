namespace Lorvenex.Instruments
{
    /// <summary>
    /// Higher values are ranked above lower ones; Low (-1) is below Customer, Developer is 2.
    /// </summary>
    public enum InstrumentFactoryPriority
    {
        Low = -1,
        Customer = 0,
        Application = 1,
        Developer =2
    }
}
