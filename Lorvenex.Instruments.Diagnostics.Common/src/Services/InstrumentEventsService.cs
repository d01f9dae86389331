/*
 * Keeps a newest-first log of instrument manager activity as InstrumentEventItem objects in an
 * observable collection. The constructor subscribes to eleven manager events. Each handler builds
 * an action string and calls one of two AddEvent overloads, one for entry and instrument events
 * and one for provider events. Every insert is wrapped in a delegate and handed to the
 * TaskSynchronization instance created with the service.
 */
using This.Tasks;
using Lorvenex.Data.Communication;
using System;
using System.Collections.ObjectModel;

namespace Lorvenex.Instruments.Diagnostics.Common.Services
{
	/// <summary>
	/// An item describes either an instrument-or-entry event or a provider event. The constructor
	/// used decides which properties are set, and the rest stay null.
	/// </summary>
	public class InstrumentEventItem
	{
		public DateTime Timestamp { get; private set; }
		public string Action { get; private set; }
		public InstrumentEntry InstrumentEntry {get; private set; }
		public Instrument Instrument { get; private set; }
		public InstrumentProvider InstrumentProvider { get; private set; }

		/// <summary>
		/// instrument is null for connection, parameter and entry events, which supply only the
		/// entry.
		/// </summary>
		public InstrumentEventItem(Instrument instrument, InstrumentEntry instrumentEntry, string action)
		{
			Instrument = instrument;
			Timestamp = DateTime.Now;
			InstrumentEntry = instrumentEntry;
			Action = action;
		}

		/// <summary>
		/// Provider items leave Instrument and InstrumentEntry null.
		/// </summary>
		public InstrumentEventItem(InstrumentProvider provider, string action)
		{
			InstrumentProvider = provider;
			Timestamp = DateTime.Now;
			Action = action;
		}
	}

	public class InstrumentEventsService
	{
		public InstrumentManager Manager { get; private set; }
		public ObservableCollection<InstrumentEventItem> Events { get; private set; }

		TaskSynchronization taskSynchronization;

		public InstrumentEventsService(InstrumentManager manager)
		{
			Events = new ObservableCollection<InstrumentEventItem>();
			taskSynchronization = new TaskSynchronization();

			Manager = manager;
			// No handler is detached anywhere in this class, so the manager's events keep a
			// reference to this service for as long as the manager lives.
			Manager.InstrumentEntryAdded += OnInstrumentEntryAdded;
			Manager.InstrumentEntryRemoved += OnInstrumentEntryRemoved;
			Manager.InstrumentAdded += OnInstrumentAdded;
			Manager.InstrumentRemoved += OnInstrumentRemoved;
			Manager.InstrumentEvent += OnInstrumentEvent;
			Manager.InstrumentAvailable += OnInstrumentAvailable;
			Manager.InstrumentUnavailable += OnInstrumentUnavailable;
			Manager.InstrumentProviderAdded += OnInstrumentProviderAdded;
			Manager.InstrumentProviderRemoved += OnInstrumentProviderRemoved;
			Manager.InstrumentConnected += OnInstrumentConnected;
			Manager.InstrumentDisconnected += OnInstrumentDisconnected;
		}

		private void OnInstrumentAvailable(object sender, InstrumentEventArgs args)
		{
			// The entry is read from args.Instrument, so this handler relies on the event carrying
			// a non-null instrument.
			AddEvent(args.Instrument.InstrumentEntry, "Instrument available",args.Instrument);
		}

		private void OnInstrumentUnavailable(object sender, InstrumentEventArgs args)
		{
			AddEvent(args.Instrument.InstrumentEntry, "Instrument unavailable",args.Instrument);
		}

		private void OnInstrumentConnected(object sender, InstrumentEntryEventArgs args)
		{
			AddEvent(args.InstrumentEntry, "Instrument connected", null);
		}

		private void OnInstrumentDisconnected(object sender, InstrumentEntryEventArgs args)
		{
			AddEvent(args.InstrumentEntry, "Instrument disconnected", null);
		}

		private void OnInstrumentEvent(object sender, InstrumentEventParameterEventArgs e)
		{
			// The parameter is embedded in the action text through string interpolation, which
			// uses its ToString.
			AddEvent(e.InstrumentEntry, $"Instrument event '{e.Parameter}'", null);
		}

		private void OnInstrumentEntryAdded(object sender, InstrumentEntryEventArgs e)
		{
			AddEvent(e.InstrumentEntry, "InstrumentEntry added", null);
		}

		private void OnInstrumentEntryRemoved(object sender, InstrumentEntryEventArgs e)
		{
			AddEvent(e.InstrumentEntry, "InstrumentEntry removed", null);
		}

		private void OnInstrumentAdded(object sender, InstrumentEventArgs e)
		{
			AddEvent(e.Instrument.InstrumentEntry, "Instrument added",e.Instrument);
		}

		private void OnInstrumentRemoved(object sender, InstrumentEventArgs e)
		{
			AddEvent(e.Instrument.InstrumentEntry, "Instrument removed",e.Instrument);
		}

		private void OnInstrumentProviderAdded(object sender, InstrumentProviderEventArgs e)
		{
			AddEvent(e.InstrumentProvider, "InstrumentProvider added");
		}

		private void OnInstrumentProviderRemoved(object sender, InstrumentProviderEventArgs e)
		{
			AddEvent(e.InstrumentProvider, "InstrumentProvider removed");
		}

		private void AddEvent(InstrumentEntry entry, string action, Instrument instrument)
		{
			// Inserting at index 0 keeps the newest item first. The item is constructed inside the
			// delegate passed to Send, so its Timestamp records when that delegate runs, not when
			// the manager raised the event.
			taskSynchronization.Send (() => Events.Insert(0, new InstrumentEventItem(instrument,entry, action)));
		}

		private void AddEvent(InstrumentProvider provider, string action)
		{
			taskSynchronization.Send(() => Events.Insert(0, new InstrumentEventItem(provider, action)));
		}
	}
}
