/*
 * Instrument capability to switch the device into a given SystemState.
 */
namespace Lorvenex.Instruments
{
    using Data;

    public interface IDeveloperInstrument
    {
        void SetSystemState(SystemState state);
    }
}
