/*
 * Asks the instrument, with command 2 and an Int32 parameter named CommandId, for the description
 * of another command, and packs the first DataCommand and first DataCommandResult of the reply
 * into a CommandDescription.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;
    using Lorvenex.Data.Communication;
    using Lorvenex.Internal;
    using System.Linq;

    internal class GetCommandDescriptionCommand : InstrumentXmlCommand<CommandDescription, DataValueCollection>
    {
        public GetCommandDescriptionCommand(Instrument instrument) : base(instrument, 2, "GetCommandDescription")
        {
        }

        public CommandDescription Run(int commandId)
        {
            return this.DoRun(new DataValueBase[]
            {
                new ParameterInt32("CommandId", commandId),                
            });
        }

        protected override CommandDescription HandleResultReturn(DataValueCollection items)
        {
            // FirstOrDefault leaves either part null when the reply lacks it, so users of the
            // description must check both.
            var dataCommand = items.Items.OfType<DataCommand>().FirstOrDefault();
            var dataCommandResult = items.Items.OfType<DataCommandResult>().FirstOrDefault();
            return new CommandDescription() { DataCommand = dataCommand, DataCommandResult = dataCommandResult };
        }
    }
}
