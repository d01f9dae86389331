/*
 * Reads the switch-off time with command 38, returning the SwitchOffTime Int32 value once
 * ThrowResultNOK has accepted the Result item.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;

    internal class GetSwitchOffTimeCommand : InstrumentXmlCommand<int, DataValueCollection>
    {
        public GetSwitchOffTimeCommand(Instrument instrument) : base(instrument, 38, "GetSwitchOffTime")
        {
        }

        public int Run()
        {
            return this.DoRun();
        }

        protected override int HandleResultReturn(DataValueCollection items)
        {
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            return items.GetItem<DataValueInt32>("SwitchOffTime").Value;
        }
    }
}
