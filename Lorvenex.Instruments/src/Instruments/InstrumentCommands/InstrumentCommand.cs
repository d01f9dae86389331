/*
 * Common base for instrument commands: holds the target instrument, the numeric command id, the
 * name and a logger, and exposes the duration of the last run, which subclasses set. The
 * constructor guards instrument and name against null, and the instrument reference is readonly
 * afterwards.
 */
using System;

using Lorvenex.Internal;
using Lorvenex.Logging;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public abstract class InstrumentCommand
    {
        private readonly Instrument instrument;

        protected ILorvenexLogger Logger { get; set; }

        public string Name { get; private set; }

        public int CommandId { get; private set; }

        /// <summary>
        /// Laufzeitdauer des letzten Kommandos.
        /// </summary>
        public TimeSpan LastExecutionDuration { get; protected set; }

        protected InstrumentCommand(Instrument instrument, int commandId, string name)
        {
            Guard.ThrowArgumentNullException(instrument);
            Guard.ThrowArgumentNullException(name);

            // The logger category is the runtime type of the concrete command, not
            // InstrumentCommand.
            Logger = LoggerManager.CreateLogger(this.GetType());

            this.Name = name;
            this.CommandId = commandId;
            this.instrument = instrument;
        }

        public Instrument Instrument { get { return instrument; } }

        public InstrumentManager InstrumentManager { get { return instrument.InstrumentManager; } }

        public virtual bool IsReady { get { return Instrument.IsConnected; } }

        protected void ThrowInstrumentNotConnected()
        {
            instrument.ThrowNotConnected();
        }
    }
}
