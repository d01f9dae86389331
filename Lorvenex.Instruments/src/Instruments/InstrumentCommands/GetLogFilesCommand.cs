/*
 * Fetches the instrument's log files with command 33 as one string value, which is returned
 * unchanged.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;

    internal class GetLogFilesCommand : InstrumentXmlCommand<string, DataValueString>
    {
        public GetLogFilesCommand(Instrument instrument) : base(instrument, 33, "GetLogFiles")
        {
        }

        public string Run()
        {
            return DoRun();
        }

        protected override string HandleResultReturn(DataValueString items)
        {
            return items.Value;
        }
    }
}
