/*
 * Sends a command id with an optional byte payload through InstrumentManager.SendReceive and
 * returns the raw reply bytes. DoRun returns them unchanged. DoRunInternal wraps OnRun with
 * Executing, Executed and Error events, timing and error logging, then applies a caller-supplied
 * converter to the reply. LastCommandResult keeps the last raw reply.
 */
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Diagnostics;
using Lorvenex.Logging;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class InstrumentBinaryCommand : InstrumentCommand
    {
        public byte[] LastCommandResult { get; private set; }

        protected InstrumentBinaryCommand(Instrument instrument, int commandId, string name) : base(instrument, commandId, name)
        {
        }

        protected byte[] DoRun(byte[] input = null)
        {
            return DoRunInternal(input, (r) => r);
        }

        /// <summary>
        /// Fuehrt das Kommando aus, wobei der Rueckgabewert verarbeitet werden kann bevor er zurueckgegeben wird.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="input"></param>
        /// <param name="resultPredicate"></param>
        /// <returns></returns>
        protected virtual T DoRunInternal<T>(byte[] input, Func<byte[], T> resultPredicate)
        {
            // The converter runs after the Executed event, so an exception thrown while converting
            // still reaches the catch and raises Error for a call already reported as Executed.
            // LastExecutionDuration covers only OnRun and stays unchanged when OnRun throws.
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                Instrument.InstrumentManager.RaiseInstrumentCommandExecuteEvent(() => new InstrumentComamndEventArgs(Instrument.InstrumentManager, Instrument, this, InstrumentComamndsEventAction.Executing));
                var commandResult = OnRun(input);
                stopwatch.Stop();
                LastExecutionDuration = stopwatch.Elapsed;
                Instrument.InstrumentManager.RaiseInstrumentCommandExecuteEvent(() => new InstrumentComamndEventArgs(Instrument.InstrumentManager, Instrument, this, InstrumentComamndsEventAction.Executed));
                return resultPredicate(commandResult);
            }
            catch (Exception ex)
            {
                Instrument.InstrumentManager.RaiseInstrumentCommandExecuteEvent(() => new InstrumentComamndEventArgs(Instrument.InstrumentManager, Instrument, this, InstrumentComamndsEventAction.Error));
                Logger.LogError(ex, "Binary command {this.Name} ({this.CommandId}) failed.", this.Name, this.CommandId);
                throw;
            }
        }

        /// <summary>
        /// Operationen nach dem Senden des Kommandos.
        /// </summary>
        /// <param name="input"></param>
        /// <returns>Rueckgabewert des Kommandos.</returns>
        protected virtual byte[] OnRun(byte[] input)
        {
            ThrowInstrumentNotConnected();
            Logger.LogDebug("send/receive binary command {{Name={0};Id={1}}} to '{2}'", Name, CommandId, Instrument);

            // Cleared before sending, so a failed SendReceive leaves null here rather than the
            // previous call's reply.
            this.LastCommandResult = null;
            this.LastCommandResult = Instrument.InstrumentManager.SendReceive(Instrument, (uint)CommandId, input);
            return this.LastCommandResult;
        }

        /// <summary>
        /// The base returns null; InstrumentBinaryCommand&lt;T&gt; overrides this to call its
        /// GetResult.
        /// </summary>
        public virtual object InternalConvertResult(byte[] input)
        {
            return null;
        }
    }
}
