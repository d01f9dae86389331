/*
 * Changes the instrument's language with command 371 and passes the single result string to
 * ThrowResultNOK.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class SetLanguageCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public SetLanguageCommand(Instrument instrument)
            : base(instrument, 371, "SetLanguage")
        {
        }

        public void Run(Language language)
        {
            Guard.ThrowArgumentNullException(language);

            // The parameter is built by EnumOperations.GetParameter from Instrument.UserTypes
            // under the name "Language", so those types must be available when Run is called.
            DoRun(EnumOperations.GetParameter(Instrument.UserTypes, "Language", language));
        }

        protected override void HandleResult(DataValueString result)
        {
            this.ThrowResultNOK(result);
        }
    }
}
