/*
 * Extends InstrumentXmlCommand with a caller-supplied TArgs value, which is passed untouched to
 * HandleResultReturn together with the reply data cast to TCommandResult. DoRun and DoRunWithData
 * both build the command with CreateCommmand, run it through the base DoRunInternal and then
 * convert; they differ only in whether a data element is attached. Because it derives from the
 * non-generic base, InternalConvertResult keeps the base behavior of returning null.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    /// <summary>
    /// Ein XML basiertes Instrument Kommando.
    /// </summary>
    /// <typeparam name="TReturn">Datentyp des Rückgabewertes.</typeparam>
    /// <typeparam name="TCommandResult">Datentyp der eingehenden CommandResults.</typeparam> 
    /// <typeparam name="TArgs">Datentype der Argumenten.</typeparam>
    public abstract class InstrumentXmlCommand<TReturn, TCommandResult, TArgs> : InstrumentXmlCommand where TCommandResult : DataValueBase
    {
        protected abstract TReturn HandleResultReturn(TCommandResult items, TArgs args);

        protected InstrumentXmlCommand(Instrument instrument, int commandId, string name) : base(instrument, commandId, name)
        {
        }

        protected TReturn DoRun(TArgs args, params DataValueBase[] items)
        {
            var command = CreateCommmand(null, items);
            var result = DoRunInternal(command);
            // The cast throws InvalidCastException when result.Data has another type; a null Data
            // reaches HandleResultReturn as null.
            return HandleResultReturn((TCommandResult)result.Data, args);
        }

        protected TReturn DoRunWithData(TArgs args, DataValueBase data, params DataValueBase[] items)
        {
            var command = CreateCommmand(data, items);
            var result = DoRunInternal(command);
            return HandleResultReturn((TCommandResult)result.Data, args);
        }

        /// <summary>
        /// Sealed, so subclasses override only the typed overload below. Returning false from that
        /// overload makes the base throw for a nonzero error code.
        /// </summary>
        protected sealed override bool HandleError(DataCommandError error, DataCommandResult result)
        {
            return HandleError(error, (TCommandResult)result.Data, result);
        }

        /// <summary>
        /// Fehlerbehandlung des Kommandos. 
        /// </summary>
        /// <param name="error"></param>
        /// <returns>True im Fehlerfall bei erfolgreicher Fehlerbehandlung, ansonsten False.</returns>
        protected virtual bool HandleError(DataCommandError error, TCommandResult result, DataCommandResult commandResult)
        {
            return false;
        }
    }
}
