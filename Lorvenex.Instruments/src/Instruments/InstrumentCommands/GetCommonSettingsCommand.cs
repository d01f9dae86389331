/*
 * Reads the instrument name from the common settings returned by command 552.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;

    internal class GetCommonSettingsCommand : InstrumentXmlCommand<CommonSettings, DataValueCollection>
    {
        public GetCommonSettingsCommand(Instrument instrument) : base(instrument, 552, "GetCommonSettings")
        {
        }

        public CommonSettings Run()
        {
            return this.DoRun();
        }

        protected override CommonSettings HandleResultReturn(DataValueCollection items)
        {
            // The Result item is checked first, so the name is read only after ThrowResultNOK
            // returns without throwing.
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            return new CommonSettings() { InstrumentName = items.GetValueString("InstrumentName") };
        }
    }
}
