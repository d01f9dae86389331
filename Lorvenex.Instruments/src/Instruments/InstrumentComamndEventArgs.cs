/*
 * Carries the data for a command notification: the manager, instrument, command and action, plus
 * an optional DataCommand.
 */
namespace Lorvenex.Instruments
{
	using System;
	using Lorvenex.Data.Communication;
	using Lorvenex.Instruments.InstrumentCommands;

	public class InstrumentComamndEventArgs : EventArgs
	{
		public InstrumentManager Manger { get; private set; }

		public Instrument Instrument { get; private set; }

		public InstrumentCommand Command { get; private set; }

		public DataCommand DataCommand { get; private set; }

		public InstrumentComamndsEventAction Action { get; private set; }

		public InstrumentComamndEventArgs(
			InstrumentManager manger,
			Instrument instrument,
			InstrumentCommand command,
			InstrumentComamndsEventAction action)
		{
			this.Manger = manger;
			this.Instrument = instrument;
			this.Command = command;
			this.Action = action;
		}

		/// <summary>
		/// Chains to the four-argument constructor, so DataCommand stays null unless this overload
		/// is used.
		/// </summary>
		public InstrumentComamndEventArgs(
			InstrumentManager manger,
			Instrument instrument,
			InstrumentCommand command,
			DataCommand dataCommand,
			InstrumentComamndsEventAction action)
			: this(manger, instrument, command, action)
		{
			this.DataCommand = dataCommand;
		}
	}
}
