/*
 * Adds conversion of a DataCommandResult into TReturn through HandleResultReturn. DoRun and
 * DoRunWithData send, wait for the reply and convert it. DoSend only sends and returns nothing,
 * leaving the reply to a later receive. InternalConvertResult applies the same conversion to a
 * given result.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    /// <summary>
    /// Ein XML basiertes Instrument Kommando mit einem konvertierbaren Ergebnis.
    /// </summary>
    /// <typeparam name="TReturn"></typeparam>
    public abstract class InstrumentXmlCommand<TReturn> : InstrumentXmlCommand
    {
        protected abstract TReturn HandleResultReturn(DataCommandResult result);

        protected InstrumentXmlCommand(Instrument instrument, int commandId, string name) : base(instrument, commandId, name)
        {
        }

        protected TReturn DoRun(params DataValueBase[] items)
        {
            var command = CreateCommmand(null, items);
            var result = DoRunInternal(command);
            return HandleResultReturn(result);
        }

        /// <summary>
        /// This path runs no validation, raises no events and never calls HandleResultReturn.
        /// </summary>
        protected void DoSend(params DataValueBase[] items)
        {
            var command = CreateCommmand(null, items);
            DoSendInternal(command);
        }

        protected TReturn DoRunWithData(DataValueBase data, params DataValueBase[] items)
        {
            var command = CreateCommmand(data, items);
            var result = DoRunInternal(command);
            return HandleResultReturn(result);
        }

        public override object InternalConvertResult(DataCommandResult result)
        {
            // A null input returns null instead of reaching HandleResultReturn.
            if (result is null)
            {
                return null;
            }
            return HandleResultReturn(result);
        }
    }
}
