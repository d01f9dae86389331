/*
 * Reads the system state with command 19. EnumOperations.GetEnum converts the reply's two enum
 * items, SystemState and SystemSubstate, into the matching enums, which are returned together in a
 * SystemStateInfo.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;
    using Lorvenex.Internal;

    internal class GetSystemStateCommand : InstrumentXmlCommand<SystemStateInfo, DataValueCollection>
    {
        public GetSystemStateCommand(Instrument instrument) : base(instrument, 19, "GetSystemState")
        {
        }

        public SystemStateInfo Run()
        {
            return this.DoRun();
        }

        protected override SystemStateInfo HandleResultReturn(DataValueCollection items)
        {            
            return new SystemStateInfo(
                EnumOperations.GetEnum<SystemState>(items.GetItem<DataValueEnum>("SystemState")),
                EnumOperations.GetEnum<SystemSubstate>(items.GetItem<DataValueEnum>("SystemSubstate")));
        }
    }
}
