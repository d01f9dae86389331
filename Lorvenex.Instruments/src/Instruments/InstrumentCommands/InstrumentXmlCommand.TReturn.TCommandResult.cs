using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    /// <summary>
    /// Ein XML basiertes Instrument Kommando.
    /// </summary>
    /// <typeparam name="TReturn">Datentyp des Rückgabewertes.</typeparam>
    /// <typeparam name="TCommandResult">Datentyp der eingehenden CommandResults.</typeparam>
    public abstract class InstrumentXmlCommand<TReturn, TCommandResult> : InstrumentXmlCommand<TReturn> where TCommandResult : DataValueBase
    {
        /// <summary>
        /// Subclasses get the typed payload directly instead of the whole command result.
        /// </summary>
        protected abstract TReturn HandleResultReturn(TCommandResult items);

        protected InstrumentXmlCommand(Instrument instrument, int commandId, string name) : base(instrument, commandId, name)
        {
        }

        protected sealed override TReturn HandleResultReturn(DataCommandResult result)
        {
            // A reply whose data is not a TCommandResult throws InvalidCastException; null data
            // passes through as null.
            return HandleResultReturn((TCommandResult)result.Data);
        }

        /// <summary>
        /// Sealed so subclasses must override the typed overload, which receives the same cast
        /// payload.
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
