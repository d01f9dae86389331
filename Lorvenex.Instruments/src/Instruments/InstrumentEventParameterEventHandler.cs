/*
 * Handler signature for events carrying InstrumentEventParameterEventArgs.
 */
namespace Lorvenex.Instruments
{
    public delegate void InstrumentEventParameterEventHandler(object sender, InstrumentEventParameterEventArgs args);
}
