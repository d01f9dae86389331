/*
 * Represents one instrument registered with an InstrumentManager and exposes its commands through
 * typed wrapper methods. The constructor validates the entry, registers the instance with the
 * manager and fills the binary and XML command lists with the built-in commands. Subclasses can
 * add further commands through AddCommands(ICommandProvider), and GetCommand<T> looks commands up
 * by type across all three lists. Connection state is always queried from the manager. The manager
 * drives availability and events through RemoveFromProvider, AddFromProvider and Event, and each
 * AddFromProvider call replaces the session Guid that WaitForReconnect polls for.
 */
namespace Lorvenex.Instruments
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Threading;
	using Lorvenex.Data;
	using Lorvenex.Data.Communication;
	using Lorvenex.Instruments.InstrumentCommands;
	using Lorvenex.Internal;
	using Lorvenex.Logging;
	using Microsoft.Extensions.Logging;

	/// <summary>
	/// ClassInterfaceType.None generates no class interface, so COM clients reach this class only
	/// through COM.IInstrument; the fixed GUID is its COM class identity.
	/// </summary>
	[ComVisibleAttribute(true)]
	[GuidAttribute("C9932180-4375-4E35-AE6B-3C63EF3F1DA6")]
	[ClassInterfaceAttribute(ClassInterfaceType.None)]
	public class Instrument : NotifyPropertyChanged, COM.IInstrument, IDisposable
	{
		/// <summary>
		/// Created in the constructor for the runtime type, so subclasses log under their own type
		/// name.
		/// </summary>
		protected ILorvenexLogger Logger { get; set; }

		private object userData;
		/// <summary>
		/// True from RegisterInstrument in the constructor until Dispose unregisters; while false,
		/// IsAvailable and IsConnected report false and Dispose does nothing.
		/// </summary>
		private bool connectedWithManager = false;
		/// <summary>
		/// Starts as SlaveBoardInfo.Mainboard; ThrowNotConnected refuses to run commands while it
		/// is null.
		/// </summary>
		private SlaveBoardInfo currentSlaveBoard;
		/// <summary>
		/// Root providers added through AddCommands(ICommandProvider); GetService and GetServices
		/// start their search here.
		/// </summary>
		private List<ICommandProvider> commandProvider;
		/// <summary>
		/// A struct held in a field, so setting IsConnected on it changes the stored value in
		/// place; AddFromProvider replaces it with a new Guid under
		/// ThreadOperations.InstrumentLockObject.
		/// </summary>
		private InstrumentConnectionSession currentSession;

		public UserTypeCollection UserTypes { get; protected set; }

		public virtual InstrumentManager InstrumentManager { get; private set; }

		public virtual InstrumentEntry InstrumentEntry { get; private set; }
		
		/// <summary>
		/// Reset to null each time AddFromProvider runs.
		/// </summary>
		internal string targetedSerialNumber;

		/// <summary>
		/// Raised by AddFromProvider after OnAvailable has run.
		/// </summary>
		public event InstrumentEventHandler Available;

		/// <summary>
		/// Raised by RemoveFromProvider after OnUnavailable has run.
		/// </summary>
		public event InstrumentEventHandler Unavailable;

		/// <summary>
		/// All commands this instrument supports and which must not have a specific ICommandProvider.
		/// </summary>
		public IList<InstrumentBinaryCommand> SupportedBinaryCommands { get; protected set; }

		/// <summary>
		/// All commands this instrument supports and which must not have a specific ICommandProvider.
		/// </summary>
		public IList<InstrumentCompositeCommand> SupportedCompositeCommands { get; protected set; }

		/// <summary>
		/// All commands this instrument supports and which must not have a specific ICommandProvider.
		/// </summary>
		public IList<InstrumentXmlCommand> SupportedXmlCommands { get; protected set; }

		private static List<Tuple<InstrumentEntry, string>> names = new List<Tuple<InstrumentEntry, string>>();

		public Instrument(InstrumentManager manager, InstrumentEntry entry)
        {

			// Checked before the Guard calls because the next lines dereference entry to reach
			// InstrumentInfo and ProviderIdentifier.
			if (entry == null)
            {
				throw new ArgumentNullException(
					nameof(entry),
					"Instrument creation with value <null> in argument 'entry'. Probably in case of dependency injection?");
            }
			// Requires a manager, an InstrumentInfo on the entry and a non-empty
			// ProviderIdentifier.
			Guard.ThrowArgumentNullException(manager);
			Guard.ThrowArgumentNullException(entry.InstrumentInfo);
			Guard.ThrowArgumentNullOrEmptyException(entry.ProviderIdentifier);

			// The first session starts disconnected with its own Guid; WaitForReconnect compares
			// later sessions against that Id.
			currentSession = new InstrumentConnectionSession(this, Guid.NewGuid(), false);
			this.Logger = LoggerManager.CreateLogger(this.GetType());

			this.Logger.LogInformation("instrument created '{0}'", entry);

			this.commandProvider = new List<ICommandProvider>();

			this.UserTypes = new UserTypeCollection();
			// One user value per item from EnumOperations.GetEnumItems, using the item's ToString
			// text as the name and its Id as the value.
			var timeZone = new UserType(typeof(Data.TimeZone).Name);
			foreach (var item in EnumOperations.GetEnumItems<TimeZones, Data.TimeZone>().ToList())
			{
				timeZone.Values.Add(new UserTypeValue(timeZone, item.ToString(), item.Id));
			}
			this.UserTypes.AddType(timeZone);

			this.currentSlaveBoard = SlaveBoardInfo.Mainboard;
			this.InstrumentEntry = entry;
			this.InstrumentManager = manager;
			// InstrumentManager is assigned before registration, and the flag is set only after
			// RegisterInstrument returns without throwing.
			manager.RegisterInstrument(this);
			this.connectedWithManager = true;

			// The lists are created after registration and are filled with the built-in commands
			// by the private AddCommands overload.
			this.SupportedBinaryCommands = new UniqueNonNullList<InstrumentBinaryCommand>();
			this.SupportedXmlCommands = new UniqueNonNullList<InstrumentXmlCommand>();
			this.SupportedCompositeCommands = new UniqueNonNullList<InstrumentCompositeCommand>();
			// add the standard-commands
			this.AddCommands();
		}

		public object UserData
		{
			get { return this.userData; }
			set { SetProperty(value, ref this.userData, () => this.UserData); }
		}

		/// <summary>
		/// True only while this instance is registered and the manager still finds a provider
		/// responsible for its entry.
		/// </summary>
		public virtual bool IsAvailable
		{
			get 
			{
				if (!this.connectedWithManager)
                {
					return false;
                }
				if (this.InstrumentManager.GetResponsibleProvider(this.InstrumentEntry) == null)
				{
					// Instrument was unpublished from the provider.
					return false; 
				}
				return true;
			}
		}

		public virtual bool IsConnected
		{
			get 
			{
				// Connection state is not stored here; an unavailable instrument reports false
				// without asking the manager.
				if (!this.IsAvailable || !this.connectedWithManager) 
				{ 
					return false; 
				}

				return this.InstrumentManager.IsInstrumentConnected(this.InstrumentEntry);
			}
		}


		public SlaveBoardInfo CurrentBoard
		{
			get 
			{
				return this.currentSlaveBoard; 
			}

			set
			{
				// An equal board returns early without running the hooks; null is not filtered
				// here and reaches OnCurrentSlaveBoardChanging, whose base version rejects it.
				if (value != null && value.Equals(this.currentSlaveBoard))
				{
					return;
				}

				// The changing hook runs before the field is stored, so an override can veto a
				// board by throwing; the changed hook runs after it.
				this.OnCurrentSlaveBoardChanging(value);
				SetProperty(value, ref this.currentSlaveBoard, () => this.CurrentBoard);
				this.OnCurrentSlaveBoardChanged(value);
			}
		}

		#region COM
		/// <summary>
		/// Each COM member forwards to the public virtual member, so subclass overrides also apply
		/// to COM callers.
		/// </summary>
		System.Version COM.IInstrument.GetFirmwareVersion()
		{
			return this.GetFirmwareVersion();
		}

		Data.COM.IInstrumentProperties COM.IInstrument.GetInstrumentInfo()
		{
			return this.GetInstrumentInfo();
		}

		AppInfo COM.IInstrument.GetInstalledAppInfo(AppInfoFormat format)
		{
			return this.GetInstalledAppInfo(format);
		}

		HardwareIdentifier COM.IInstrument.GetHardwareIdent()
		{
			return this.GetHardwareIdent();
		}

		SystemStateInfo COM.IInstrument.GetSystemState()
		{
			return this.GetSystemState();
		}
		
		VersionInfo COM.IInstrument.GetVersionInfo()
		{
			return this.GetVersionInfo();
		}

		InstrumentManager COM.IInstrument.InstrumentManager
		{
			get
			{
				return this.InstrumentManager;
			}
		}

		InstrumentEntry COM.IInstrument.InstrumentEntry
		{
			get
			{
				return this.InstrumentEntry;
			}
		}

		bool COM.IInstrument.IsConnected
		{
			get
			{
				return this.IsConnected;
			}
		}
        #endregion COM
		
		/// <summary>
		/// Returns early when already connected; otherwise it records the connection in the session
		/// so that AddFromProvider reconnects after the instrument is re-added.
		/// </summary>
		public virtual void Connect()
		{
			if (this.IsConnected) 
			{ 
				return; 
			}
			
			this.InstrumentManager.ConnectInstrument(this.InstrumentEntry);
			this.currentSession.IsConnected = true;
			this.RaisePropertyChanged(() => this.IsConnected);
		}

		public virtual void Disconnect()
		{
			this.Disconnect(false);
		}

		/// <summary>
		/// Public Disconnect passes false and Dispose passes true; the flag is handed to the
		/// manager unchanged.
		/// </summary>
		private void Disconnect(bool onlyLastInstrument)
		{
			if (!this.IsConnected)
			{
				return;
			}

			this.InstrumentManager.DisconnectInstrument(this.InstrumentEntry, onlyLastInstrument);
			this.currentSession.IsConnected = false;
			this.RaisePropertyChanged(() => this.IsConnected);
		}

		/// <summary>
		/// ThrowNotConnected throws before the manager is called when no board is set or the
		/// instrument is not connected.
		/// </summary>
		public void RegisterEventMessage(UInt32 eventMessage)
		{
			this.ThrowNotConnected();
			this.InstrumentManager.RegisterEventMessage(
				this.InstrumentEntry, eventMessage);
		}

		public void UnregisterEventMessage(UInt32 eventMessage)
		{
			this.ThrowNotConnected();
			this.InstrumentManager.UnregisterEventMessage(
				this.InstrumentEntry, eventMessage);
		}

		/// <summary>
		/// Searches the providers one level at a time. It checks the root providers first, then the
		/// SupportedProvider children of the whole level, and so on. It returns the first T at the
		/// shallowest level, or default once a level is empty. Example: with roots [A],
		/// A.SupportedProvider = [B] and only B implementing T, the first pass finds nothing and
		/// the second pass returns B.
		/// </summary>
		public T GetService<T>()
		{
			IEnumerable<ICommandProvider> provider = this.commandProvider;
			do
			{
				T service = provider.OfType<T>().FirstOrDefault();
				if (service != null)
				{
					return (T)service;
				}

				provider = provider.SelectMany((p) => p.SupportedProvider);
			}
			while (provider.Any());

			return default(T);
		}

		#region Commands
		/// <summary>
		/// Both lookups return null when no command has the given id.
		/// </summary>
		public virtual InstrumentXmlCommand GetXmlCommand(int commandId)
		{
			return this.SupportedXmlCommands.FirstOrDefault((c) => c.CommandId == commandId);
		}

		public virtual InstrumentBinaryCommand GetBinaryCommand(int commandId)
		{
			return this.SupportedBinaryCommands.FirstOrDefault((c) => c.CommandId == commandId);
		}

		/// <summary>
		/// Searches binary, then XML, then composite commands and returns the first instance of T,
		/// or null. The wrappers below call Run directly, so a missing command surfaces as a
		/// NullReferenceException.
		/// </summary>
		public virtual T GetCommand<T>() where T : InstrumentCommand
		{
			return this.SupportedBinaryCommands.Cast<InstrumentCommand>()
				.Concat(this.SupportedXmlCommands)
				.Concat<InstrumentCommand>(this.SupportedCompositeCommands)
				.OfType<T>()
				.FirstOrDefault();
		}

		public virtual void RestartBootloader()
		{
			this.GetCommand<RestartBootloaderCommand>().Run();
		}

		public virtual Boolean RestartBootloader(TimeSpan timeout)
		{
			return this.GetCommand<RestartBootloaderCommand>().Run(timeout);
		}

		public virtual SystemStateInfo GetSystemState()
		{
			return this.GetCommand<GetSystemStateCommand>().Run();
		}

		public virtual DataCommand[] GetCommandList(bool binaryCommands)
		{
			return this.GetCommand<GetCommandListCommand>().Run(binaryCommands);
		}

		public virtual CommandDescription GetCommandDescription(int commandId)
		{
			return this.GetCommand<GetCommandDescriptionCommand>().Run(commandId);
		}

		public virtual InstrumentProperties GetInstrumentInfo()
		{
			return this.GetCommand<GetInstrumentInfoCommand>().Run();
		}

		public virtual UserTypeCollection GetTypeList()
		{
			return this.GetCommand<GetTypeListCommand>().Run();
		}

		public virtual System.Version GetFirmwareVersion()
		{
			return this.GetCommand<GetFirmwareVersionCommand>().Run();
		}

		public virtual VersionInfo GetVersionInfo()
		{
			return this.GetCommand<GetVersionInfoCommand>().Run();
		}

		public virtual string GetLogFiles()
		{
			return this.GetCommand<GetLogFilesCommand>().Run();
		}

		public virtual void DeleteLogFiles()
		{
			this.GetCommand<DeleteLogFilesCommand>().Run();
		}

		public virtual void FileTransfer(byte[] data)
		{
			this.GetCommand<FileTransferCommand>().Run(data);
		}
		
		public virtual System.Version GetVersion()
		{
			return this.GetCommand<GetVersionCommand>().Run();
		}

		public virtual HardwareIdentifier GetHardwareIdent()
		{
			return this.GetCommand<GetHardwareIdentCommand>().Run();
		}

		public virtual AppInfo GetInstalledAppInfo(AppInfoFormat format)
		{
			return this.GetCommand<GetInstalledAppInfoCommand>().Run(format);
		}

		public virtual WhoAreYouMode WhoAreYou()
		{
			return this.GetCommand<WhoAreYouCommand>().Run();
		}

		public virtual void SetCommonSettings(CommonSettings settings)
		{
			this.GetCommand<SetCommonSettingsCommand>().Run(settings);
		}

		public virtual CommonSettings GetCommonSettings()
		{
			return this.GetCommand<GetCommonSettingsCommand>().Run();
		}
		#endregion Commands

		/// <summary>
		/// Represents the current connection session. Session changes if the instrument is reconnected.
		/// A reconnect can be happen after a reset or if serialnumber only is removed or added.
		/// </summary>
		/// <returns>The current <see cref="InstrumentConnectionSession"/></returns>
		public InstrumentConnectionSession GetCurrentConnectionSession()
		{
			// Returns a copy of the struct, so later changes to the stored session's IsConnected
			// are not visible through the returned value.
			return this.currentSession;
		}

		/// <summary>
		/// Waits the specified time for an reconnect. The check will be done if
		/// a different session <see cref="GetCurrentConnectionSession"/> was found
		/// compared to the provided session parameter.
		/// </summary>
		/// <param name="timeout">The time to wait for an reconnect.</param>
		/// <param name="session">The current session.</param>
		/// <remarks>May be used to wait for user-reset(s).</remarks>
		public Boolean WaitForReconnect(TimeSpan timeout, InstrumentConnectionSession session)
		{
			// Compared by reference, so only a session obtained from this instance is accepted.
			if (session.Instrument != this)
            {
				throw new ArgumentException("Invalid session: session from different instrument.");
            }

			this.Logger.LogDebug(string.Format(
				"Starting wait for reconnect with timeout '{0}' and session '{1}'", 
				timeout,
				session));

			// Polls about every 500 ms against the wall clock until the session Id changes or the
			// elapsed time exceeds timeout; a 2 second timeout gives roughly five checks before
			// returning false.
			var start = DateTime.Now;
			var result = false;
			while (!result)
			{
				if (DateTime.Now - start > timeout)
				{
					this.Logger.LogDebug("wait for reconnect: timeout reached.");
					break;
				}

				// Read under the same lock that AddFromProvider holds while replacing the session.
				lock (ThreadOperations.InstrumentLockObject)
				{
					// Only the Ids are compared; a session fetched before the re-add keeps the old
					// Id.
					result = session.Id != this.currentSession.Id;
				}

				if (result)
				{
					this.Logger.LogDebug("wait for reconnect: instrument reconnected.");
					break;
				}

				if (!result)
				{
					Thread.Sleep(500);
				}
			}

			return result;
		}


		/// <summary>
		/// A missing board is reported as an InstrumentCommandException with no command; only after
		/// that is the connection checked and reported as InstrumentNotConnectedException.
		/// </summary>
		internal void ThrowNotConnected()
		{
			if (this.CurrentBoard == null)
			{
				throw new InstrumentCommandException(null,
					"Instrument " +
					"'Provider: " + this.InstrumentEntry.ProviderIdentifier +
					", Identifier: " + this.InstrumentEntry.InstrumentInfo.Identifier +
					"' missing current slave board.");
			}
			if (!this.IsConnected)
			{
				throw new InstrumentNotConnectedException(
					"Instrument " +
					"'Provider: " + this.InstrumentEntry.ProviderIdentifier +
					", Identifier: " + this.InstrumentEntry.InstrumentInfo.Identifier +
					"' is not connected.");
			}
		}

		/// <summary>
		/// Registers the built-in commands: six binary and eleven XML.
		/// </summary>
		private void AddCommands()
		{
			this.SupportedBinaryCommands.Add(new FileTransferCommand(this));
			this.SupportedBinaryCommands.Add(new GetHardwareIdentCommand(this));
			this.SupportedBinaryCommands.Add(new GetInstalledAppInfoCommand(this));
			this.SupportedBinaryCommands.Add(new WhoAreYouCommand(this));
			this.SupportedBinaryCommands.Add(new GetVersionCommand(this));
			this.SupportedBinaryCommands.Add(new RestartBootloaderCommand(this));

			this.SupportedXmlCommands.Add(new DeleteLogFilesCommand(this));
			this.SupportedXmlCommands.Add(new GetCommandDescriptionCommand(this));
			this.SupportedXmlCommands.Add(new GetCommandListCommand(this));
			this.SupportedXmlCommands.Add(new GetFirmwareVersionCommand(this));
			this.SupportedXmlCommands.Add(new GetInstrumentInfoCommand(this));
			this.SupportedXmlCommands.Add(new GetLogFilesCommand(this));
			this.SupportedXmlCommands.Add(new GetSystemStateCommand(this));
			this.SupportedXmlCommands.Add(new GetTypeListCommand(this));
			this.SupportedXmlCommands.Add(new GetVersionInfoCommand(this));
			this.SupportedXmlCommands.Add(new SetCommonSettingsCommand(this));
			this.SupportedXmlCommands.Add(new GetCommonSettingsCommand(this));
		}

		/// <summary>
		/// Rejects adding the same provider twice. Each provider's three command sequences are
		/// enumerated once, here. Commands of its nested SupportedProvider children are not copied,
		/// although GetService still reaches those children.
		/// </summary>
		protected void AddCommands(ICommandProvider commandProvider)
		{
			Guard.ThrowArgumentNullException(this.commandProvider);

			if (this.commandProvider.Contains(commandProvider))
			{
				throw new ArgumentException("CommandProvider already added.");
			}

			this.commandProvider.Add(commandProvider);

			foreach (var item in commandProvider.SupportedXmlCommands)
			{
				this.SupportedXmlCommands.Add(item);
			}

			foreach (var item in commandProvider.SupportedBinaryCommands)
			{
				this.SupportedBinaryCommands.Add(item);
			}

			foreach (var item in commandProvider.SupportedCompositeCommands)
			{
				this.SupportedCompositeCommands.Add(item);
			}
		}

		#region Functions Called By InstrumentManager
		/// <summary>
		/// Runs the hook, then the event, then the property notifications; any exception is logged
		/// and not passed back to the manager.
		/// </summary>
		internal void RemoveFromProvider()
		{
			try
			{
				this.Logger.LogInformation("remove from provider");

				this.OnUnavailable();
				if (this.Unavailable != null)
				{
					this.Unavailable(this, new InstrumentEventArgs(this));
				}

				this.RaisePropertyChanged(() => this.IsAvailable);
				this.RaisePropertyChanged(() => this.IsConnected);
			}
			catch (Exception exc)
			{
				this.Logger.LogError(exc, "remove from provider failed");
			}
		}

		/// <summary>
		/// Runs when the manager re-adds the instrument. It updates InstrumentInfo on the existing
		/// entry, raises availability and reconnects if the old session was connected. Only then
		/// does it issue a session with a new Guid that keeps the connection flag. If any earlier
		/// step throws, the session is not replaced, so WaitForReconnect does not see this re-add.
		/// </summary>
		internal void AddFromProvider(InstrumentEntry entry)
		{
			try
			{
				this.Logger.LogInformation("add from provider");

				Guard.ThrowArgumentNullException(entry);
				Guard.ThrowArgumentNullException(entry.InstrumentInfo);

				// update target serialnumber
				targetedSerialNumber = null;

				this.InstrumentEntry.InstrumentInfo = entry.InstrumentInfo;
				this.OnAvailable();
				if (this.Available != null)
				{
					this.Available(this, new InstrumentEventArgs(this));
				}
				if (this.currentSession.IsConnected)
				{
					this.Logger.LogInformation("add from provider with reconnect");
					this.Connect();
				}

				lock (ThreadOperations.InstrumentLockObject)
				{
					this.currentSession = new InstrumentConnectionSession(
						this,
						Guid.NewGuid(),
						this.currentSession.IsConnected);
				}

				this.RaisePropertyChanged(() => this.IsAvailable);
				this.RaisePropertyChanged(() => this.IsConnected);
			}
			catch (Exception exc)
			{
				this.Logger.LogError(exc, "add from provider failed");
			}
		}

		/// <summary>
		/// Exceptions from OnEvent and its overrides are logged and not rethrown to the manager.
		/// </summary>
		internal void Event(InstrumentEventParameter parameter)
		{
			try
			{
				this.Logger.LogDebug("event '{0}' for '{1}'", parameter, this);
				this.OnEvent(parameter);
			}
			catch (Exception exc) 
			{
				this.Logger.LogError(
					exc,
					"event '{0}' failed for '{1}'",
					parameter,
					this);
			}
		}
		#endregion Functions Called By InstrumentManager

		#region Protected Functions
		protected virtual void OnAvailable()
		{
		}

		protected virtual void OnUnavailable()
		{
		}

		/// <summary>
		/// The base version hands the event to every IInstrumentEventSink found among the providers
		/// at any depth.
		/// </summary>
		protected virtual void OnEvent(InstrumentEventParameter parameter)
		{
			foreach (var sink in this.GetServices<IInstrumentEventSink>())
			{
				sink.HandleEvent(parameter);
			}
		}

		/// <summary>
		/// The base version rejects a null board before CurrentBoard stores it.
		/// </summary>
		protected virtual void OnCurrentSlaveBoardChanging(SlaveBoardInfo board)
		{
			Guard.ThrowArgumentNullException(board);
		}

		protected virtual void OnCurrentSlaveBoardChanged(SlaveBoardInfo value)
		{
		}

		protected virtual void OnSystemStateChanged()
		{
		}
		#endregion Protected Functions

		/// <summary>
		/// Gives internal callers access to the protected OnSystemStateChanged hook.
		/// </summary>
		internal void RaiseOnSystemStateChanged()
		{
			this.OnSystemStateChanged();
		}

		/// <summary>
		/// OnDispose runs while still connected. Disconnect must come before the flag is cleared,
		/// because IsConnected reports false once connectedWithManager is false. Any exception is
		/// swallowed, and if one occurs the flag may stay true.
		/// </summary>
		public virtual void Dispose()
		{
			try
			{
				this.Logger.LogInformation("instrument disposed '{0}'", this);
				if (this.connectedWithManager)
				{
					this.OnDispose();
					this.Disconnect(true);
					this.InstrumentManager.UnregisterInstrument(this);
					this.connectedWithManager = false;
					
					this.RaisePropertyChanged(() => IsConnected);
				}
			}
			catch (Exception)
			{ 
			}
		}

		protected virtual void OnDispose()
		{
		}

		/// <summary>
		/// A lazy iterator that walks the provider levels like GetService but yields every match at
		/// every level. A provider reachable through two parents is yielded once for each path.
		/// </summary>
		protected IEnumerable<T> GetServices<T>()
		{
			IEnumerable<ICommandProvider> provider = this.commandProvider;
			do
			{
				foreach (var item in provider.OfType<T>())
				{
					yield return (T)item;
				}

				provider = provider.SelectMany((p) => p.SupportedProvider);
			}
			while (provider.Any());
		}

		public override string ToString()
		{
			// Formats as the runtime type name followed by the entry and the current board in
			// double brackets.
			return $"{this.GetType()} [[{this.InstrumentEntry}][{this.CurrentBoard}]]";
		}
	}
}
