/*
 * Exposes three diagnostic operations on an instrument: reading a register dump, deleting it and
 * reading heap memory. It also tells the instrument which commands it provides. Each method asks
 * the wrapped instrument for the matching command object through GetCommand and runs it. The
 * provider lists announce those same three commands as XML commands, and no binary, composite or
 * nested providers.
 */
using System.Collections.Generic;
using Lorvenex.Internal;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Logging;
using Lorvenex.Instruments.InstrumentCommands;

#pragma warning disable 1591

namespace Lorvenex.Instruments
{
	public class DiagnosticCommands : ICommandProvider
	{
		#region FIELDS

		private readonly Instrument instrument;

		#endregion
		#region CONSTRUCTORS

		/// <summary>
		/// The instrument is required, because every method and the command list depend on it.
		/// </summary>
		public DiagnosticCommands(Instrument instrument)
		{
			Guard.ThrowArgumentNullException(instrument);

			this.instrument = instrument;
		}

		#endregion
		#region METHODS

		public virtual RegisterDump GetRegisterDump()
		{
			var cmd = instrument.GetCommand<GetRegisterDumpCommand>();
			return cmd.Run();
		}

		public virtual void DeleteRegisterDump()
		{
			var cmd = instrument.GetCommand<DeleteRegisterDumpCommand>();
			cmd.Run();
		}

		public virtual int GetHeapMemory()
		{
			var cmd = instrument.GetCommand<GetHeapMemoryCommand>();
			return cmd.Run();
		}

		#endregion
		#region ICommandProvider Members

		/// <summary>
		/// Each enumeration builds fresh command instances bound to the wrapped instrument, so
		/// callers get new objects every time they read this list.
		/// </summary>
		public virtual IEnumerable<InstrumentXmlCommand> SupportedXmlCommands
		{
			get
			{
				yield return new GetRegisterDumpCommand(instrument);
				yield return new DeleteRegisterDumpCommand(instrument);
				yield return new GetHeapMemoryCommand(instrument);
			}
		}

		/// <summary>
		/// No binary commands are offered, so this enumeration is always empty.
		/// </summary>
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
		
		/// <summary>
		/// No nested providers; the enumeration is empty.
		/// </summary>
		public IEnumerable<ICommandProvider> SupportedProvider
		{
			get
			{
				yield break;
			}
		}

		#endregion
	}
}
