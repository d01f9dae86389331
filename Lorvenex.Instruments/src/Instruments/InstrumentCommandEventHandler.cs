/*
 * Command event stages are numbered from 1, so the default value 0 names no member. The file also
 * declares the handler delegate.
 */
namespace Lorvenex.Instruments
{
    public enum InstrumentComamndsEventAction
    {
        Executing = 1,
        Executed = 2,
        Error = 3
    }
    
    public delegate void InstrumentCommandEventHandler(object sender, InstrumentComamndEventArgs args);
}
