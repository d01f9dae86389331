/*
 * Handler signature for provider events carrying InstrumentProviderEventArgs.
 */
namespace Lorvenex.Instruments
{
    public delegate void InstrumentProviderEventHandler(object sender, InstrumentProviderEventArgs args);
}
