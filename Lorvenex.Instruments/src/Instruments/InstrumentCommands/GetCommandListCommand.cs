/*
 * Fetches the instrument's command list with command 1, passing the caller's flag as a Bool
 * parameter named Binary, and returns every DataCommand in the reply.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;
    using Lorvenex.Data.Communication;
    using Lorvenex.Internal;
    using System.Linq;
   
    internal class GetCommandListCommand : InstrumentXmlCommand<DataCommand[], DataValueCollection>
    {
        public GetCommandListCommand(Instrument instrument) : base(instrument, 1, "GetCommandList")
        {
        }

        public DataCommand[] Run(bool binaryCommands)
        {
            return this.DoRun(new DataValueBase[]
            {
                new ParameterBool("Binary", binaryCommands),                
            });
        }

        protected override DataCommand[] HandleResultReturn(DataValueCollection items)
        {
            // Items of other types are dropped, reply order is kept, and a reply with no commands
            // gives an empty array.
            return items.Items.OfType<DataCommand>().ToArray();
        }
    }
}
