using System;

namespace Lorvenex.Instruments
{
	/// <summary>
	/// EventArgs of Instrument Provider manager.
	/// Used for Instrument Added or Instrument Removed event.
	/// </summary>
	public class InstrumentProviderEventArgs : EventArgs
	{
		/// <summary>
		/// Provider access.
		/// </summary>
		public InstrumentProvider InstrumentProvider
		{
			// Set only through the constructor. Null is not rejected, so handlers should expect
			// that it may be null.
			get;
			private set;
		}

		/// <summary>
		/// C'tor.
		/// </summary>
		/// <param name="provider">Instrument provider.</param>
		public InstrumentProviderEventArgs(InstrumentProvider provider)
		{
			this.InstrumentProvider = provider;
		}
	} // InstrumentProviderEventArgs
}
