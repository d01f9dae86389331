/*
 * Handler signature for events carrying InstrumentEntryEventArgs, the args that
 * IInstrumentManagerEvents also uses.
 */
namespace Lorvenex.Instruments
{
    public delegate void InstrumentEntryEventHandler(object sender, InstrumentEntryEventArgs args);
}
