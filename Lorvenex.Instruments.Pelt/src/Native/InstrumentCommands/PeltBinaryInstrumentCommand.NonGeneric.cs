/*
 * Fixes the generic binary base to NativePeltInstrument and lets each binary command describe
 * itself as a DataValueCollection.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal abstract class PeltBinaryInstrumentCommand : PeltBinaryInstrumentCommand<NativePeltInstrument>
    {
        protected PeltBinaryInstrumentCommand(int commandId, string name) : base(commandId, name)
        {
        }

        /// <summary>
        /// Builds two items in this order: a DataCommand with this id and name addressed to
        /// BkCom.Src_SpecificDevice, then a DataCommandResult with the same id and name. A new
        /// collection is created on each call.
        /// </summary>
        public DataValueCollection GetCommandDescription()
        {
            var result = new DataValueCollection();
            var command = new DataCommand(CommandId, Name)
            {
                DestinationId = BkCom.Src_SpecificDevice
            };
            result.Items.Add(command);

            var commandResult = new DataCommandResult(CommandId, Name);
            result.Items.Add(commandResult);

            return result;
        }
    }
}
