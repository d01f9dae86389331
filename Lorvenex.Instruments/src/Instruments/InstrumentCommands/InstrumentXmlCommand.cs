/*
 * Builds a DataCommand from the command id, the name, an optional data element and parameters,
 * addresses it to the instrument's current board and exchanges it through InstrumentManager. There
 * are three paths: DoRunInternal sends and waits for the reply, DoSendInternal only sends, and
 * DoReceiveInternal only reads a reply. Only the run path validates against the instrument
 * description, raises Executing, Executed and Error events, times the call, stores
 * LastCommandResult and calls HandleResult. Run and receive both treat a nonzero error code as
 * failure: HandleError may absorb it by returning true; otherwise InstrumentCommandException is
 * thrown.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Diagnostics;
using Lorvenex.Internal;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Lorvenex.Instruments.InstrumentCommands
{
    /// <summary>
    /// Ein XML basiertes Instrument Kommando.
    /// </summary>
    public abstract class InstrumentXmlCommand : InstrumentCommand
    {
        /// <summary>
        /// Gibt an ob jedes Kommando gegen die Beschreibung validiert werden soll.
        /// </summary>
        public static bool ValidateAllCommandsWithInstrumentDescription { get; set; }

        protected InstrumentXmlCommand(Instrument instrument, int commandId, string name) : base(instrument, commandId, name)
        {
        }

        /// <summary>
        /// Das Kommando Objekt mit den zuletzt gesendeten Daten.
        /// </summary>
        public DataCommandResult LastCommandResult { get; private set; }

        /// <summary>
        /// Gibt an ob beim Ausführen das Kommando gegen die Beschreibung vallidiert wird.
        /// </summary>
        public bool ValidateWithInstrumentDescription { get; set; }

        /// <summary>
        /// Optionale Parameter des Kommandos.
        /// </summary>
        internal virtual List<string> OptionalParameters => new List<string>();

        /// <summary>
        /// Operationen nach dem Senden des Kommandos.
        /// </summary>
        /// <param name="command"></param>
        /// <returns>Rueckgabewert des Kommandos.</returns>
        protected DataCommandResult DoRunInternal(DataCommand command)
        {
            // The steps run in this order: clear the last result, check readiness, optionally
            // validate, raise Executing, time OnRun, store the result and duration, raise
            // Executed, then check for null and for errors, and finally call HandleResult.
            // Executed fires before those checks, so listeners can see Executed followed by Error
            // for the same call.
            try
            {
                // Cleared first, so a failure before a reply arrives leaves null here rather than
                // the previous call's result.
                LastCommandResult = null;
                ThrowReadyForSend();

                // Validation runs when either this instance's flag or the static flag is set; the
                // static flag applies to every XML command.
                if (ValidateWithInstrumentDescription || ValidateAllCommandsWithInstrumentDescription)
                {
                    InstrumentDiagnostics.ValidateCommandWithDescription(command, Instrument, this);
                }

                var stopwatch = new Stopwatch();
                stopwatch.Start();
                Instrument.InstrumentManager.RaiseInstrumentCommandExecuteEvent(() => new InstrumentComamndEventArgs(Instrument.InstrumentManager, Instrument, this, command, InstrumentComamndsEventAction.Executing));
                var commandResult = OnRun(command);
                stopwatch.Stop();
                LastCommandResult = commandResult;
                LastExecutionDuration = stopwatch.Elapsed;
                Instrument.InstrumentManager.RaiseInstrumentCommandExecuteEvent(() => new InstrumentComamndEventArgs(Instrument.InstrumentManager, Instrument, this, command, InstrumentComamndsEventAction.Executed));

                if (commandResult == null)
                {
                    // This exception is caught below like any other, so it also raises Error and
                    // is logged before being rethrown.
                    throw new InstrumentCommandException(this, "OnRun returns <null>.");
                }

                // Code 0 means success; an error object with code 0 is ignored.
                if (commandResult.Error != null && commandResult.Error.Code != 0)
                {
                    HandleErrorInternal(commandResult.Error, commandResult);
                }

                // This line is reached only when there was no error or when HandleError returned
                // true for it.
                HandleResult(commandResult);

                return commandResult;
            }
            catch (Exception ex)
            {
                // Every failure in the try block, including the exceptions thrown above, raises
                // Error and is logged; throw; then rethrows the same exception with its stack.
                Instrument.InstrumentManager.RaiseInstrumentCommandExecuteEvent(() => new InstrumentComamndEventArgs(Instrument.InstrumentManager, Instrument, this, command, InstrumentComamndsEventAction.Error));
                Logger.LogError(ex, "error with command result {{Name={0};Id={1}}} from '{2}'", Name, CommandId, Instrument);
                throw;
            }
        }

        /// <summary>
        /// Send-only path: no validation, no events, no timing, and LastCommandResult is left
        /// untouched.
        /// </summary>
        protected void DoSendInternal(DataCommand command)
        {
            try
            {
                ThrowReadyForSend();
                OnSend(command);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "error with command result {{Name={0};Id={1}}} from '{2}'", Name, CommandId, Instrument);
                throw;
            }
        }

        protected internal T DoReceiveInternal<T>() where T : DataValueBase
        {
            // A null Data returns null; a Data of another type throws InvalidCastException.
            return (T)DoReceiveInternal().Data;
        }

        /// <summary>
        /// Reads the next reply and checks it like the run path, but raises no events, does not
        /// call HandleResult and does not set LastCommandResult.
        /// </summary>
        protected DataCommandResult DoReceiveInternal()
        {
            try
            {
                ThrowReadyForSend();
                var commandResult = OnReceive();

                if (commandResult == null)
                {
                    throw new InstrumentCommandException(this, "OnReceive returns <null>.");
                }

                if (commandResult.Error != null && commandResult.Error.Code != 0)
                {
                    HandleErrorInternal(commandResult.Error, commandResult);
                }

                return commandResult;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "error with command result {{Name={0};Id={1}}} from '{2}'", Name, CommandId, Instrument);
                throw;
            }
        }

        /// <summary>
        /// Hook for a reply that passed the error check; the default does nothing.
        /// </summary>
        protected virtual void HandleResult(DataCommandResult result)
        {
        }

        /// <summary>
        /// Return true to absorb a nonzero error code; false makes HandleErrorInternal throw.
        /// </summary>
        protected virtual bool HandleError(DataCommandError error, DataCommandResult result)
        {
            return false;
        }

        /// <summary>
        /// Data is attached only when non-null. A ParameterCollection is added only for a non-empty
        /// array, and null entries are skipped inside it. For example, (a, null, b) yields one
        /// collection holding a and b, while (null) yields an empty collection.
        /// </summary>
        protected virtual DataCommand CreateCommmand(DataValueBase data, DataValueBase[] parameter)
        {
            var result = new DataCommand(CommandId, Name);
            if (data != null)
            {
                result.Data = data;
            }
            if (parameter != null && parameter.Length > 0)
            {
                var p = new ParameterCollection();
                result.Items.Add(p);
                foreach (var item in parameter.Where(x => x != null))
                {
                    p.Items.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Operationen nach dem Senden des Kommandos.
        /// </summary>
        /// <param name="command"></param>
        /// <returns>Rueckgabewert des Kommandos.</returns>
        protected virtual DataCommandResult OnRun(DataCommand command)
        {
            Guard.ThrowArgumentNullException(command);
            ThrowInstrumentNotConnected();
            // The destination is overwritten with the current board id on every send, replacing
            // any value set earlier on the command.
            command.DestinationId = Instrument.CurrentBoard.Id;
            Logger.LogDebug("send/receive command {{Name={0};Id={1},Destination={2}}} to '{3}'", Name, CommandId, command.DestinationId, Instrument);

            return Instrument.InstrumentManager.SendReceiveItem<DataCommandResult>(Instrument, command);
        }

        protected virtual void OnSend(DataCommand command)
        {
            Guard.ThrowArgumentNullException(command);
            ThrowInstrumentNotConnected();
            command.DestinationId = Instrument.CurrentBoard.Id;
            Logger.LogDebug("send command {{Name={0};Id={1},Destination={2}}} to '{3}'", Name, CommandId, command.DestinationId, Instrument);

            // Sends without waiting; a reply, if any, is read later through OnReceive.
            Instrument.InstrumentManager.SendItem<DataCommandResult>(Instrument, command);
        }

        protected virtual DataCommandResult OnReceive()
        {
            ThrowInstrumentNotConnected();
            Logger.LogDebug("receive command result {{Name={0};Id={1}}} from '{2}'", Name, CommandId, Instrument);
            return Instrument.InstrumentManager.ReceiveItem<DataCommandResult>(Instrument);
        }

        /// <summary>
        /// Throws InstrumentCommandException carrying the error and the result unless HandleError
        /// returns true. The code is checked again because InternalHandleError passes in any
        /// non-null error, including one with code 0, which must not throw.
        /// </summary>
        private void HandleErrorInternal(DataCommandError error, DataCommandResult result)
        {
            if (!HandleError(error, result))
            {
                if (error != null && error.Code != 0)
                {
                    throw new InstrumentCommandException(this, error, result);
                }
            }
        }

        /// <summary>
        /// All three paths call this before sending or receiving; the default checks only the
        /// connection, and overrides can add further conditions.
        /// </summary>
        protected virtual void ThrowReadyForSend()
        {
            ThrowInstrumentNotConnected();
        }

        /// <summary>
        /// Same check as the overload below, but with no reason, so the message shows the returned
        /// value itself.
        /// </summary>
        protected virtual void ThrowResultNOK(DataValueString value)
        {
            ThrowResultNOK(value, null);
        }

        protected void ThrowFormatExeption<T>(T item)
        {
            // For a null item, the message names the type argument T, not a runtime type.
            Guard.ThrowArgumentNullException(item);
            if (item == null)
            {
                throw new FormatException(string.Format("Missing element with type '{0}'.", typeof(T)));
            }
        }

        /// <summary>
        /// Passes only when value.Value equals "OK" exactly, by ordinal and case-sensitive
        /// comparison. The message uses the reason text when the reason has a non-null Value, and
        /// otherwise the returned value or "&lt;null&gt;". For example, value "NOK" with reason
        /// "Timeout" gives "Command execution failed: command returns: 'Timeout'."
        /// </summary>
        protected virtual void ThrowResultNOK(DataValueString value, DataValueString reason)
        {
            Guard.ThrowArgumentNullException(value);

            if (value.Value != "OK")
            {
                var msg = "Command execution failed: command returns: '{0}'.";
                string mms = reason?.Value == null
                    ? string.Format(msg, value.Value ?? "<null>")
                    : string.Format(msg, reason.Value);

                throw new InstrumentCommandException(this, mms);
            }
        }

        /// <summary>
        /// The base returns null; InstrumentXmlCommand&lt;TReturn&gt; overrides this to convert
        /// through HandleResultReturn.
        /// </summary>
        public virtual object InternalConvertResult(DataCommandResult result)
        {
            return null;
        }

        /// <summary>
        /// Applies the command's error handling to a result obtained elsewhere. A null result or a
        /// null error does nothing, and an error with code 0 does not throw.
        /// </summary>
        public virtual void InternalHandleError(DataCommandResult result)
        {
            if (result?.Error != null)
            {
                HandleErrorInternal(result.Error, result);
            }
        }
    }
}
