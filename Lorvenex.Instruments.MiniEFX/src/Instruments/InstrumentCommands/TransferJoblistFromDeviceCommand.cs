/*
 * Downloads the job list stored on the instrument and returns its entries as strings.
 */
using System.Linq;
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class TransferJoblistFromDeviceCommand : InstrumentXmlCommand<string[], DataValueCollection>
    {
        public TransferJoblistFromDeviceCommand(Instrument instrument) : base(instrument, 40, "TransferJoblistFromDevice")
        {
        }

        public string[] Run()
        {
            return DoRun();
        }

        protected override string[] HandleResultReturn(DataValueCollection items)
        {
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            var joblist = items.GetItem<DataValueCollection>("Joblist");
            if (joblist == null)
            {
                throw new InstrumentCommandException(this, "Missing 'Joblist' in result data.");
            }
            // A missing Joblist collection throws first. After that, only string items with a
            // non-null Value are kept, in reply order. Example: entries "A", null, "B" give ["A",
            // "B"].
            return joblist.Items.OfType<DataValueString>().Where(v => v.Value != null).Select(v => v.Value).ToArray();
        }
    }
}
