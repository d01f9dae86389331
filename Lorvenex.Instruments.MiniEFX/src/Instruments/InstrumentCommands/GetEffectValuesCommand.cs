/*
 * Fetches the Sa, Si and Sg effect values for one effect geometry. Run sends the geometry as an
 * enum parameter and also passes it through DoRun, so HandleResultReturn receives it and knows
 * which keys of the S_Values collection to read.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetEffectValuesCommand : InstrumentXmlCommand<MiniEFXEffectValues, DataValueCollection, MiniEFXGeometryEffect>
    {
        public GetEffectValuesCommand(Instrument instrument) : base(instrument, 814, "GetEffectValues")
        {
        }

        public MiniEFXEffectValues Run(MiniEFXGeometryEffect geometry)
        {
            return DoRun(geometry, EnumOperations.GetParameterFromEnum("Geometry_Effect", geometry));
        }

        protected override MiniEFXEffectValues HandleResultReturn(DataValueCollection items, MiniEFXGeometryEffect geometry)
        {
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            var sValues = items.GetItem<DataValueFloatCollection>("S_Values");
            // The geometry picks the key suffix. "15" is the starting value, so any geometry other
            // than GeometryEffect45 reads the 15 keys. Example: GeometryEffect45 produces the
            // lookups "Sa 45", "Si 45" and "Sg 45", with a space before the number.
            string geometryEffect = "15";
            switch (geometry)
            {
                case MiniEFXGeometryEffect.GeometryEffect15:
                    geometryEffect = "15";
                    break;
                case MiniEFXGeometryEffect.GeometryEffect45:
                    geometryEffect = "45";
                    break;
            }
            return new MiniEFXEffectValues
            {
                Sa = sValues.GetItem<DataValueFloat>("Sa " + geometryEffect).Value,
                Si = sValues.GetItem<DataValueFloat>("Si " + geometryEffect).Value,
                Sg = sValues.GetItem<DataValueFloat>("Sg " + geometryEffect).Value,
            };                        
        }
    }
}
