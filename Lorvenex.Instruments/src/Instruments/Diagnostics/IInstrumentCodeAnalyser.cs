/*
 * Finds the command types used in an Instrument's methods.
 */
using System.Collections.Generic;

namespace Lorvenex.Instruments.Diagnostics
{
	public interface IInstrumentCodeAnalyser
	{
		IEnumerable<System.Type> GetCommandsUsedInMethods(Instrument instrument);
	}
}
