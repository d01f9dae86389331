/*
 * Downloads the instrument's manufacturer list and returns it as strings. After the Result check,
 * the reply must carry a collection under the key CarMakeList, or InstrumentCommandException is
 * thrown.
 */
using System.Linq;
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class TransferManufacturerListFromDeviceCommand : InstrumentXmlCommand<string[], DataValueCollection>
    {
        public TransferManufacturerListFromDeviceCommand(Instrument instrument) : base(instrument, 44, "TransferManufacturerListFromDevice")
        {
        }

        public string[] Run()
        {
            return DoRun();
        }

        protected override string[] HandleResultReturn(DataValueCollection items)
        {
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            var manufacturerList = items.GetItem<DataValueCollection>("CarMakeList");
            if (manufacturerList == null)
            {
                throw new InstrumentCommandException(this, "Missing 'CarMakeList' in result data.");
            }
            // Non-string items and items with a null Value are dropped while order is kept, and an
            // empty collection gives an empty array.
            return manufacturerList.Items.OfType<DataValueString>().Where(v => v.Value != null).Select(v => v.Value).ToArray();
        }
    }
}
