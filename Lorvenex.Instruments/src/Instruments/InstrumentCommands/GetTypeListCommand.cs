/*
 * Fetches the instrument's user type list with command 6; the reply is read as a
 * UserTypeCollection, and that same instance is returned as the result.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;

    internal class GetTypeListCommand : InstrumentXmlCommand<UserTypeCollection, UserTypeCollection>
    {
        public GetTypeListCommand(Instrument instrument) : base(instrument, 6, "GetTypeList")
        {
        }        

        public UserTypeCollection Run()
        {
            return DoRun();
        }

        protected override UserTypeCollection HandleResultReturn(UserTypeCollection items)
        {
            return items;
        }
    }
}
