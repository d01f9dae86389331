/*
 * Receiver for instrument events, each delivered as one InstrumentEventParameter.
 */
namespace Lorvenex.Instruments
{
    public interface IInstrumentEventSink
    {
        void HandleEvent(InstrumentEventParameter eventData);
    }
}
