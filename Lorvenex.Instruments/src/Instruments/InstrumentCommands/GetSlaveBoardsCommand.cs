/*
 * Lists slave boards with command 20; each string item in the reply becomes a SlaveBoardInfo built
 * from its Id and its text, and items of other types are ignored.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;
    using System.Linq;

    internal class GetSlaveBoardsCommand : InstrumentXmlCommand<SlaveBoardInfo[], DataValueCollection>
    {
        public GetSlaveBoardsCommand(Instrument instrument) : base(instrument, 20, "GetSlaveBoards")
        {
        }

        public SlaveBoardInfo[] Run()
        {
            return DoRun();
        }

        protected override SlaveBoardInfo[] HandleResultReturn(DataValueCollection items)
        {
            return items.Items.OfType<DataValueString>()
                .Select(i => new SlaveBoardInfo(GetId(i), i.Value))
                .ToArray();
        }

        /// <summary>
        /// The Id is required; a single string item without it throws InstrumentCommandException
        /// and no boards are returned.
        /// </summary>
        private int GetId(DataValueString value)
        {
            if(!value.Id.HasValue)
            {
                throw new InstrumentCommandException(this, "Missing property 'Id' in command 'GetSlaveBoards' result.");
            }
            return value.Id.Value;
        }
    }
}
