/*
 * Base classes for commands that run directly on a native instrument. Each one stores a command id
 * and a name. By default it describes itself as a single DataCommand addressed to a specific
 * device, and derived commands override this to add a result shape.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    /// <summary>
    /// Non-generic shortcut for commands that target the plain NativePeltInstrument type.
    /// </summary>
    internal abstract class PeltInstrumentCommand : PeltInstrumentCommand<NativePeltInstrument>
    {
        protected PeltInstrumentCommand(int commandId, string name)
            : base(commandId, name)
        {
        }
    }

    internal abstract class PeltInstrumentCommand<T> : IPeltInstrumentCommand
        where T : NativePeltInstrument
    {
        protected PeltInstrumentCommand(int commandId, string name)
        {
            CommandId = commandId;
            Name = name;
        }

        #region Implementation of NativeInstrumentCommand

        public int CommandId { get; }

        public string Name { get; }

        /// <summary>
        /// The description holds just the command; derived classes that return data build their own
        /// collection and add a DataCommandResult to it.
        /// </summary>
        public virtual DataValueCollection GetCommandDescription()
        {
            return new DataValueCollection
            {
                Items =
                {
                    new DataCommand(CommandId, Name)
                    {
                        DestinationId = BkCom.Src_SpecificDevice
                    }
                }
            };
        }

        /// <summary>
        /// Derived commands read their inputs from the DataCommand and build the DataCommandResult
        /// that goes back to the caller.
        /// </summary>
        protected internal abstract DataCommandResult RunNative(T instrument, InstrumentEntry entry, DataCommand command);

        #endregion
    }
}
