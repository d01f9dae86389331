/*
 * Wraps the AcknowledgeCallback request as an XML command. Run starts the base command flow, and
 * HandleResultReturn drops the reply collection.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Hardware;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class AcknowledgeCallbackCommand : InstrumentXmlCommand<DataValueCollection, DataValueCollection>
    {
        public AcknowledgeCallbackCommand(Instrument instrument)
            : base(instrument, 888, "AcknowledgeCallback")
        {
        }

        public void Run()
        {
            DoRun();
        }

        /// <summary>
        /// Unlike the other commands here, no Result item is read, so any reply ends as null.
        /// </summary>
        protected override DataValueCollection HandleResultReturn(DataValueCollection items)
        {
            // Not needed because there is no meaningful return value.
            return null;
        }
    }
}
