/*
 * Reports the instrument state as command 19, "GetSystemState". The description declares a result
 * collection with two enum values, SystemState and SystemSubstate, and RunNative fills the same
 * two names in the same order.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;

// ReSharper disable once CheckNamespace
namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltGetSystemStateCommand : PeltInstrumentCommand
    {
        public PeltGetSystemStateCommand()
            : base(commandId: 19, name: "GetSystemState")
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

            var resultData = new DataValueCollection();
            // Both description values start as "invalid"; RunNative replaces the whole collection
            // with real values.
            resultData.Items.Add(new DataValueEnum("SystemState", "SystemState", "invalid"));
            resultData.Items.Add(new DataValueEnum("SystemSubstate", "SystemSubstate", "invalid"));

            res.Items.Add(new DataCommandResult(CommandId, Name)
            {
                Data = resultData
            });

            return res;
        }

        protected internal override DataCommandResult RunNative(NativePeltInstrument instrument, InstrumentEntry entry, DataCommand command)
        {
            var res = new DataCommandResult(CommandId, Name);

            SystemState systemState = instrument.GetSystemState();
            // Only the main state is read from the instrument; the substate reported is always
            // Unknown.
            SystemSubstate systemSubstate = SystemSubstate.Unknown;

            var resultData = new DataValueCollection();
            // The names used here match the ones declared in the description, so the two
            // collections line up by name and position.
            resultData.Items.Add(EnumOperations.GetDataValueFromEnum("SystemState", systemState));
            resultData.Items.Add(EnumOperations.GetDataValueFromEnum("SystemSubstate", systemSubstate));


            res.Data = resultData;

            return res;
        }
    }
}
