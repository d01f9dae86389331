namespace Lorvenex.Instruments
{
    /// <summary>
    /// Higher values are ranked above lower ones; Developer is 2.
    /// </summary>
    public enum InstrumentFactoryPriority
    {
        Customer = 0,
        Application = 1,
        Developer =2
    }
}
