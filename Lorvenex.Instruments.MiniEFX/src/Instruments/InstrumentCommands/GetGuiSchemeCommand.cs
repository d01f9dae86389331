/*
 * Reads the instrument's GUI scheme. The status check sits in the HandleResult override on the raw
 * DataCommandResult. HandleResultReturn only converts the GUIScheme string to a MiniEFXGuiScheme
 * value.
 */
using Lorvenex.Data.Communication;
using Lorvenex.Data;
using Lorvenex.Instruments.Hardware;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetGuiSchemeCommand : InstrumentXmlCommand<MiniEFXGuiScheme, DataValueCollection>
    {
        public GetGuiSchemeCommand(Instrument instrument)
            : base(instrument, 535, "GetGUIScheme")
        {
        }

        public MiniEFXGuiScheme Run()
        {
            return DoRun();
        }

        /// <summary>
        /// The status is checked on the Result item of the raw result's DataValueCollection.
        /// </summary>
        protected override void HandleResult(DataCommandResult result)
        {
            // The explicit cast assumes result.Data is a DataValueCollection. Any other runtime
            // type makes the cast throw InvalidCastException.
            DataValueString v = ((DataValueCollection)result.Data).GetItem<DataValueString>("Result");
            ThrowResultNOK(v);
        }

        protected override MiniEFXGuiScheme HandleResultReturn(DataValueCollection items)
        {
            // EnumOperations.GetEnum maps the GUIScheme text onto a MiniEFXGuiScheme member. No
            // status is checked here.
            return EnumOperations.GetEnum<MiniEFXGuiScheme>(items.GetValueString("GUIScheme"));
        }
    }
}
