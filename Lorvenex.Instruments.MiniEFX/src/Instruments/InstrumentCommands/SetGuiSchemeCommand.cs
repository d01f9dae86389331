/*
 * Switches the instrument's GUI scheme. GetParameterFromEnum turns the MiniEFXGuiScheme value into
 * a GUIScheme parameter, and the command's string reply is then handed to ThrowResultNOK.
 */
using Lorvenex.Data;
using Lorvenex.Instruments;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class SetGuiSchemeCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public SetGuiSchemeCommand(Instrument instrument) : base(instrument, 534, "SetGUIScheme")
        {
        }


        public void Run(MiniEFXGuiScheme guiScheme)
        {
            DoRun(EnumOperations.GetParameterFromEnum("GUIScheme", guiScheme));
        }

        protected override void HandleResult(DataValueString result)
        {
            ThrowResultNOK(result);
        }
    }
}
