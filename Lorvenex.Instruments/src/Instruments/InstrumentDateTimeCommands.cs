/*
 * Supplies three date and time XML commands as a command provider and offers wrappers that run
 * them. The wrappers look the commands up through the instrument's GetCommand, so they depend on
 * this provider, or another one, having been added to that instrument. The binary, composite and
 * nested provider sequences are empty.
 */
namespace Lorvenex.Instruments
{
	using System;
	using System.Collections.Generic;

	using Lorvenex.Data;
	using Lorvenex.Instruments.InstrumentCommands;

	public class InstrumentDateTimeCommands : ICommandProvider
	{
		private readonly Instrument instrument;

		public InstrumentDateTimeCommands(Instrument instrument)
		{
			this.instrument = instrument;
		}

		/// <summary>
		/// Returns the first GetDateTimeCommand found among the instrument's commands; if none was
		/// added, Run is called on null.
		/// </summary>
		public virtual DateTimeOffset GetDateTime()
		{
			return this.instrument.GetCommand<GetDateTimeCommand>().Run();
		}

		public virtual TimeInfo GetDateTimeExtended()
		{
			return this.instrument.GetCommand<GetDateTimeExtendedCommand>().Run();
		}

		public virtual void SetDateTime(DateTimeOffset value)
		{
			this.instrument.GetCommand<SetDateTimeCommand>().Run(value);
		}

		/// <summary>
		/// Uses the same SetDateTimeCommand as the single-argument overload, with the time zone and
		/// daylight-saving flag passed through.
		/// </summary>
		public virtual void SetDateTime(
			DateTimeOffset value,
			Data.TimeZone timeZone,
			bool isDaylightSaving)
		{
			this.instrument.GetCommand<SetDateTimeCommand>().Run(
				value, 
				timeZone, 
				isDaylightSaving);
		}

		/// <summary>
		/// Each enumeration creates new command objects; Instrument.AddCommands enumerates once, so
		/// the instances kept are those from that pass.
		/// </summary>
		public virtual IEnumerable<InstrumentXmlCommand> SupportedXmlCommands
		{
			get
			{
				yield return new GetDateTimeExtendedCommand(this.instrument);
				yield return new GetDateTimeCommand(this.instrument);
				yield return new SetDateTimeCommand(this.instrument);
			}
		}
		
		public virtual IEnumerable<InstrumentBinaryCommand> SupportedBinaryCommands
		{
			get
			{
				yield break;
			}
		}

		public virtual IEnumerable<InstrumentCompositeCommand> SupportedCompositeCommands
		{
			get
			{
				yield break;
			}
		}

		public virtual IEnumerable<ICommandProvider> SupportedProvider
		{
			get
			{
				yield break;
			}
		}
	}
}
