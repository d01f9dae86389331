/*
 * Reads free heap memory with command 74 as the Int32 item named "Free Mem", looked up through
 * GetValueInt32WithCheck, which also receives this command.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;

    internal class GetHeapMemoryCommand : InstrumentXmlCommand<int, DataValueCollection>
    {
        public GetHeapMemoryCommand(Instrument instrument) : base(instrument, 74, "GetHeapMemory")
        {
        }

        public int Run()
        {
            return DoRun();
        }

        protected override int HandleResultReturn(DataValueCollection items)
        {
            return items.GetValueInt32WithCheck(this, "Free Mem");
        }
    }
}
