/*
 * Requests a spectrum for one geometry and returns it as a float array. The parameter is built
 * from the geometry through the instrument's UserTypes.
 */
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetSpectrumCmdCommand : InstrumentXmlCommand<float[], DataValueCollection>
    {
        public GetSpectrumCmdCommand(Instrument instrument) : base(instrument, 72, "GetSpectrumCmd")
        {
        }

        public float[] Run(Geometry geometry)
        {
            return DoRun(EnumOperations.GetParameter(Instrument.UserTypes, "Geometry", geometry));
        }

        protected override float[] HandleResultReturn(DataValueCollection items)
        {
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            var spectrum = items.GetItem<DataValueFloatCollection>("Spectrum");
            // A reply without a Spectrum collection raises InstrumentCommandException naming the
            // missing key.
            if (spectrum == null)
            {
                throw new InstrumentCommandException(this, "Missing 'Spectrum' in result data.");
            }
            // OfType keeps only float items, in reply order, and skips any other kind. An empty
            // collection gives an empty array.
            return spectrum.Items.OfType<DataValueFloat>().Select(v => v.Value).ToArray();
        }
    }
}
