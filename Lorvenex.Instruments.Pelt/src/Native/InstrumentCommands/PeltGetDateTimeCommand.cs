/*
 * Reads the instrument's clock as command 36, "GetDateTime". The description declares one command
 * addressed to a specific device plus a date-time result, and RunNative fills that result from the
 * native instrument.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

// ReSharper disable once CheckNamespace
namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltGetDateTimeCommand : PeltInstrumentCommand
    {
        public PeltGetDateTimeCommand()
            : base(commandId: 36, name: "GetDateTime")
        {
        }

        public override DataValueCollection GetCommandDescription()
        {
            var res = new DataValueCollection
            {
                Items =
                {
                    new DataCommand(CommandId, Name)
                    {
                        DestinationId = BkCom.Src_SpecificDevice
                    }
                }
            };

            // RunNative never uses this value; it builds a new DataValueDateTime from the
            // instrument's own reading.
            var resultData = new DataValueDateTime(new System.DateTime(2001, 1, 1));

            res.Items.Add(new DataCommandResult(CommandId, Name)
            {
                Data = resultData
            });

            return res;
        }

        protected internal override DataCommandResult RunNative(NativePeltInstrument instrument, InstrumentEntry entry, DataCommand command)
        {
            // Unlike the system-state command, the result is created with only the command id and
            // no name.
            var res = new DataCommandResult(CommandId);

            var dateTime = instrument.GetDateTime();

            res.Data = new DataValueDateTime(dateTime);

            return res;
        }
    }
}
