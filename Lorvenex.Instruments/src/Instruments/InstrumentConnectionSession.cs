namespace Lorvenex.Instruments
{
	using System;

	/// <summary>
	/// Encapsulates the session of an instrument.
	/// </summary>
	public struct InstrumentConnectionSession
	{
		/// <summary>
		/// The unique identifier.
		/// </summary>
		public Guid Id { get; }

		/// <summary>
		/// Is connected with the instrument.
		/// </summary>
		public bool IsConnected { get; internal set; }

		/// <summary>
		/// A link to the instrument.
		/// </summary>
		public Instrument Instrument { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="InstrumentConnectionSession"/> struct.
		/// </summary>
		/// <param name="instrument">The assigned instrument.</param>
		/// <param name="id">The unique identifier.</param>
		/// <param name="isConnected">The initialized connection state.</param>
		public InstrumentConnectionSession(Instrument instrument, Guid id, bool isConnected)
		{
			this.Instrument = instrument;
			this.Id = id;
			this.IsConnected = isConnected;
		}
	}
}
