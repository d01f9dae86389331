/*
 * Uploads a manufacturer list: each string becomes a DataValueString in a collection named
 * ManufacturerList, which DoRunWithData sends as data. The string reply goes to ThrowResultNOK.
 * The download command reads its list under CarMakeList instead.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class TransferManufacturerlistToDeviceCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public TransferManufacturerlistToDeviceCommand(Instrument instrument) : base(instrument, 43, "TransferManufacturerlistToDevice")
        {
        }

        public void Run(string[] manufacturerList)
        {
            Guard.ThrowArgumentNullException(manufacturerList);
            var data = new DataValueCollection
            {
                Name = "ManufacturerList",
            };
            // Array order is kept, and null entries are added with a null Value.
            foreach (var item in manufacturerList)
            {
                data.Items.Add(new DataValueString {Value = item});
            }

            DoRunWithData(data);
        }

        protected override void HandleResult(DataValueString result)
        {
            ThrowResultNOK(result);
        }
    }
}
