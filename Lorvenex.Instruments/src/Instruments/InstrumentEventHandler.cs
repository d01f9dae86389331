/*
 * Handler signature for instrument events carrying InstrumentEventArgs.
 */
namespace Lorvenex.Instruments
{
    public delegate void InstrumentEventHandler(object sender, InstrumentEventArgs args);
}
