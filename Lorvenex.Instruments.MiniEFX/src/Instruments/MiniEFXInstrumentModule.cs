#region Using directives
using System.Runtime.CompilerServices;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Hardware;
#endregion

namespace Lorvenex.Instruments
{
    /// <summary>
    /// Instrument module for miniEFX instruments.
    /// </summary>
    public class MiniEFXInstrumentModule : InstrumentModule
    {
        /// <summary>
        /// Registers the instruments in the given factory.
        /// </summary>
        /// <param name="factory">Factory to register the instruments in.</param>
        public override void RegisterInstruments(InstrumentFactory factory)
        {
            // Both models belong to the same family and are told apart only by the family type, so
            // each pair of family and type must be registered only once.
            factory.RegisterInstrumentConstructor(
                FamilyTypes.MiniEFX, 
                MiniEFXFamilyType.MiniEFX,
                (InstrumentManager m, InstrumentEntry e) => { return new MiniEFXInstrument(m, e); });
            factory.RegisterInstrumentConstructor(
                FamilyTypes.MiniEFX,
                MiniEFXFamilyType.MiniEFXBasic,
                (InstrumentManager m, InstrumentEntry e) => { return new MiniEFXBasicInstrument(m, e); });
        }
    }
}
