/*
 * Builds and caches the command set and the slave-board list of an instrument whose commands are
 * found at runtime. In bootloader mode it uses a fixed list of binary commands. In normal mode it
 * asks the device for its binary and XML command lists, and in developer state it may add
 * composite commands forwarded from another instrument. ForceCommands fills the instrumentCommands
 * cache once; later calls return early until that cache is cleared by ForceCommands(true), by the
 * instrument becoming unavailable, or by a fresh instance. The lookup helpers always run
 * ForceCommands before searching that cache by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using Microsoft.Extensions.Logging;
using Lorvenex.Data.Communication;
using Lorvenex.Data;
using Lorvenex.Data.Xml;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Logging;

#pragma warning disable 1591

namespace Lorvenex.Instruments
{
    public class GenericInstrument : Instrument
    {
		#region FIELDS

        private bool isBootloaderMode = false;
        /// <summary>
        /// Result of the slave-board query, kept across rebuilds; it stays null if the query failed
        /// or was never run, and the mainboard-only list is used instead.
        /// </summary>
        private List<SlaveBoardInfo> cachedSlaveBoards;
        private UserTypeCollection userTypes;
        /// <summary>
        /// Cache that decides whether a rebuild is needed: null means ForceCommands must rebuild,
        /// non-null means it returns at once.
        /// </summary>
        private List<InstrumentCommand> instrumentCommands; 
        /// <summary>
        /// Public copies behind Commands and Boards; they are refilled with Clear and AddRange, so
        /// the exposed instances never change.
        /// </summary>
        private List<InstrumentCommand> commands;
        private List<SlaveBoardInfo> boards;
        private SystemState bootloaderSystemState;

        #endregion

        #region CONSTRUCTORS

        public GenericInstrument(InstrumentManager manager, InstrumentEntry entry)
            : base(manager, entry)
        {
			this.commands = new List<InstrumentCommand>();
			this.boards = new List<SlaveBoardInfo>();
        }

        #endregion

        #region PROPERTIES

        public bool IsBootloaderMode
        {
            get => isBootloaderMode;
            set
            {
                // Only a switch from normal into bootloader mode resets the bootloader state to
                // Customer, so the developer-only bootloader commands are left out until the state
                // is raised again.
                if (!isBootloaderMode && value)
                    BootloaderSystemState = SystemState.Customer;

                SetProperty(value, out isBootloaderMode);
            }
        }

		public IEnumerable<InstrumentCommand> Commands => commands;

		public IEnumerable<SlaveBoardInfo> Boards => boards;

		public SystemState BootloaderSystemState
		{
			get => bootloaderSystemState;
			set => SetProperty(value, out bootloaderSystemState);
		}

		#endregion

		#region METHODS

        /// <summary>
        /// Loads user types lazily and only outside bootloader mode; in bootloader mode it returns
        /// whatever is cached, which may be null.
        /// </summary>
        public UserTypeCollection GetCachedUserTypes()
        {
			if ((userTypes == null) && !IsBootloaderMode)
				userTypes = GetTypeList();

			return userTypes;
        }

		/// <summary>
		/// Passing force=true drops both caches, so the next ForceCommands rebuilds the command
		/// list and GetCachedUserTypes reloads the types.
		/// </summary>
		public void ForceCommands(bool force, Instrument realInstrument = null)
		{
			if (force)
			{
				this.instrumentCommands = null;
				this.userTypes = null;
			}
			ForceCommands(realInstrument);
		}

		void ForceBootloaderModeCommands()
		{
			// Bootloader mode only knows the mainboard, so any other selected board is replaced by
			// it.
			var supportedBoards = new List<SlaveBoardInfo>(new[] { SlaveBoardInfo.Mainboard });
			if (!supportedBoards.Any(s => s.Equals(CurrentBoard)))
				CurrentBoard = supportedBoards.First();

			instrumentCommands = new List<InstrumentCommand>();
			instrumentCommands.Add(new GenericInstrumentBinaryCommand(this, 10, "CCommandGetVersion"));
			instrumentCommands.Add(new GenericInstrumentBinaryCommand(this, 11, "CCommandGetHardwareIdent"));
			instrumentCommands.Add(new GenericInstrumentBinaryCommand(this, 12, "CCommandFileTransfer"));
			instrumentCommands.Add(new GenericInstrumentBinaryCommand(this, 13, "CCommandGetInstalledAppInfo"));
			instrumentCommands.Add(new GenericInstrumentBinaryCommand(this, 99, "WhoAreYou"));

			// Restarting the bootloader and starting the main application are added only in
			// Developer state; in Customer state the list holds five commands.
			if (BootloaderSystemState == SystemState.Developer)
			{
				instrumentCommands.Add(new GenericInstrumentBinaryCommand(this, 21, "CCommandStartMainApp"));
				instrumentCommands.Add(new GenericInstrumentBinaryCommand(this, 22, "CCommandRestartBootloader"));
			}

			commands.Clear();
			commands.AddRange(instrumentCommands);

			boards.Clear();
			boards.AddRange(supportedBoards);
		}

		void ForceNormalModeCommands(Instrument realInstrument = null)
		{
			var systemInfo = GetSystemState();
			var systemState = systemInfo.State;
			var systemSubstate = systemInfo.Substate;

			// Slave boards are queried only once, only in Developer state and not in the Edit
			// substate. Any failure or null result falls back to the mainboard-only list.
			if (cachedSlaveBoards == null
				&& ((systemState == SystemState.Developer) && (systemSubstate != SystemSubstate.Edit)))
			{
				try
				{
					var cmd = new GetSlaveBoardsCommand(this);
					cachedSlaveBoards = cmd.Run()?.ToList();
				}
				catch { cachedSlaveBoards = null; }
			}

			var supportedBoards = cachedSlaveBoards ?? new List<SlaveBoardInfo>(new[] { SlaveBoardInfo.Mainboard });
			// If the selected board is not among the supported ones, the first supported board
			// becomes current, e.g. the mainboard after the fallback.
			if (!supportedBoards.Any(s => s.Equals(CurrentBoard)))
				CurrentBoard = supportedBoards.First();

			instrumentCommands = new List<InstrumentCommand>();

			// Developer instruments always load the device command lists; other instruments load
			// them only in Customer state, so in any other state the command list stays empty.
			var needsSupportedProvider = true;
			if (!(this is IDeveloperInstrument))
				needsSupportedProvider = systemState == SystemState.Customer;

			if (needsSupportedProvider)
			{
				// binary commands
				instrumentCommands.AddRange(
					GetCommandList(true)
						.Select(c => new GenericInstrumentBinaryCommand(this, c.Id.Value, c.Name)));

				// xml commands
				instrumentCommands.AddRange(
					GetCommandList(false)
						.Select(c => new GenericInstrumentXmlCommand(this, PrepareDataCommand(c), c.Id.Value, c.Name)));


				// forward provided commands
				if ((systemState == SystemState.Developer) && (realInstrument != null))
				{
					// Composite commands of the given real instrument are wrapped and added only
					// in Developer state, and only when one is passed.
					instrumentCommands.AddRange(
						realInstrument
							.SupportedCompositeCommands
							.Select(c => new GenericInstrumentCompositeCommand(c)));
				}
			}

			commands.Clear();
			commands.AddRange(instrumentCommands);

			boards.Clear();
			boards.AddRange(supportedBoards);
		}

		public void ForceCommands(Instrument realInstrument = null)
        {
			try
			{
				Logger.LogInformation($"Force commands: BootloaderMode='{IsBootloaderMode}'");

				// A connection attempt happens on every call, even when the cached list makes the
				// method return right after it.
				if (IsAvailable && !IsConnected)
					Connect();

				if (instrumentCommands != null)
					return;

				// The connection check comes after the cache test, so a cached list is returned
				// without it, but a rebuild needs the connection.
				ThrowNotConnected();

				if (IsBootloaderMode)
					ForceBootloaderModeCommands();
				else
					ForceNormalModeCommands(realInstrument);
            }
			catch (Exception ex)
			{
				// Failures are logged here and rethrown unchanged, so callers still see the
				// original exception.
				Logger.LogError(ex, "force commands failed");
				throw;
			}
        }

		protected GenericInstrumentXmlCommand FindXmlCommand(string name)
		{
			var command = FindCommand<GenericInstrumentXmlCommand>(name);
			command.MakeReady();

			return command;
		}

		protected GenericInstrumentBinaryCommand FindBinaryCommand(string name)
		{
            var command = FindCommand<GenericInstrumentBinaryCommand>(name);
            command.MakeReady();
            
            return command;
		}

		T FindCommand<T>(string name)
			where T : InstrumentCommand
		{
			ForceCommands();

			// Matching is by exact name among commands of type T, so a command with that name but
			// another transport type is not found.
			var command = instrumentCommands.OfType<T>().FirstOrDefault(c => c.Name == name);
			if (command == null)
				throw new InstrumentCommandException(null, $"Missing command '{name}' in instrument 'Provider: {InstrumentEntry.ProviderIdentifier}, Identifier: {InstrumentEntry.InstrumentInfo.Identifier}'");

			return command;
		}

		protected override void OnSystemStateChanged()
		{
			base.OnSystemStateChanged();

			// User types depend on the system state, so the cache is dropped and reloaded on the
			// next GetCachedUserTypes call outside bootloader mode.
			userTypes = null;
		}

		protected override void OnCurrentSlaveBoardChanged(SlaveBoardInfo value)
		{
			base.OnCurrentSlaveBoardChanged(value);
		}

		protected override void OnUnavailable()
		{
			base.OnUnavailable();

            // The next ForceCommands call rebuilds the command list after the instrument becomes
            // available again.
            instrumentCommands = null;
		}

		/// <summary>
		/// Sets the destination on the given command object itself, using the board that is current
		/// while the list is built; with no current board the destination is left as it was.
		/// </summary>
		DataCommand PrepareDataCommand(DataCommand cmd)
		{
			if (cmd == null) return null;

			if (CurrentBoard != null)
				cmd.DestinationId = CurrentBoard.Id;
			
			return cmd;
		}

        #endregion
    }
}
