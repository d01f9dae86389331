/*
 * Uploads a job list to the instrument by wrapping each string in a DataValueString inside a
 * collection named Joblist. The collection is sent through DoRunWithData rather than as
 * parameters.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class TransferJoblistToDeviceCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public TransferJoblistToDeviceCommand(Instrument instrument) : base(instrument, 39, "TransferJoblistToDevice")
        {
        }

        public void Run(string[] joblist)
        {
            Guard.ThrowArgumentNullException(joblist);
            var data = new DataValueCollection
            {
                Name = "Joblist",
            };
            // Items keep array order. A null entry is still added with a null Value, and an empty
            // array sends an empty collection.
            foreach (var item in joblist)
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
