/*
 * Exposes connected Pelt devices as instruments and answers the commands sent to them. The
 * constructor finds provider additions by reflection and builds command tables for XML-style and
 * binary commands. These tables are keyed by system state, or by instrument type plus state. Run
 * takes the device service, registers devices already connected, subscribes to found/removed
 * events and starts the service. The XML send path answers the command-list, command-description
 * and type-list requests itself. Other ids are resolved against the device's current system state,
 * from device-specific to general tables, then run natively, with failures serialized as error
 * results.
 */
namespace Lorvenex.Instruments.Pelt.Provider {
    using Microsoft.Extensions.Logging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Lorvenex.Data;
    using Lorvenex.Data.Communication;
    using Lorvenex.Instruments;
    using Lorvenex.Internal;
    using Lorvenex.Instruments.Pelt.DeviceService;
    using Lorvenex.Instruments.Pelt.DeviceService.Events;
    using Lorvenex.Data.Xml;
    using Lorvenex.Instruments.Pelt.Native;
    using Lorvenex.Instruments.Pelt.Native.InstrumentCommands;
    using System.Reflection;

    /// <summary>
    /// Fills the InstrumentProvider hooks; the command tables are built once in the constructor and
    /// are only read afterwards.
    /// </summary>
    public class PeltInstrumentProvider : InstrumentProvider {
        /// <summary>
        /// Fixed provider identifier handed to the base constructor.
        /// </summary>
        public static Guid Id { get; } = new Guid("9C9E3596-2D4F-4D53-8E0F-A39BCC07C230");

        #region Fields

        /// <summary>
        /// Stays null until Run assigns it, so every member that reaches the device service needs
        /// Run to have been called first.
        /// </summary>
        private IDeviceService deviceService = null;
        /// <summary>
        /// One instance per concrete IPeltInstrumentProviderAddition type found at construction;
        /// they supply all Service-state commands and get the first chance at every binary request.
        /// </summary>
        private List<IPeltInstrumentProviderAddition> providerAdditions = new List<IPeltInstrumentProviderAddition>();

        #endregion

        #region AssemblyUtils

        /// <summary>
        /// Reflection helpers used by DiscoverProviderAdditions.
        /// </summary>
        private static class AssemblyUtils {
            /// <summary>
            /// Loaded, non-dynamic assemblies of the current AppDomain, skipping any whose full
            /// name starts with "cef" in any letter case, since the name is lowered before the
            /// test.
            /// </summary>
            public static IEnumerable<Assembly> GetAssemblies() {
                return AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => !a.IsDynamic && !a.FullName.ToLower().StartsWith("cef"));
            }

            /// <summary>
            /// Gathers every type that GetTypes returns, non-public ones included; an assembly
            /// whose GetTypes throws contributes nothing and the loop moves on without reporting
            /// it.
            /// </summary>
            public static IEnumerable<Type> GetExportedTypes(IEnumerable<Assembly> assemblies) {
                var result = new List<Type>();

                foreach (var asm in assemblies.Where(a => !a.IsDynamic && !a.FullName.ToLower().StartsWith("cef"))) {
                    try {
                        var types = asm.GetTypes();
                        result.AddRange(types);
                    } catch { }
                }

                return result;
            }
        }

        #endregion

        #region Constructors

        public PeltInstrumentProvider() : base(Id) {
            // Additions must be known before the tables are built, because the Service lists below
            // are filled entirely from them.
            DiscoverProviderAdditions();

            this.Commands = new Dictionary<SystemState, List<PeltInstrumentCommand>>();

            // Idle list: lookups fall back to Idle last for every state, so these commands are
            // reachable whatever state the device reports.
            var basicCommands = new List<PeltInstrumentCommand>(20) {
                new GetInstrumentInfoCommand(),
                new GetVersionInfoCommand(),
                new GetFirmwareVersionCommand(),
                // get data
                new PeltGetStandardInfosCommand(),
                new PeltGetSystemStateCommand(),
                new PeltGetAggregatedOrganizerInfosCommand(),
                new PeltGetOrganizerInfosCommand(),
                new PeltGetMeasureSeriesInfosCommand(),
                new PeltGetMeasureSeriesCommand(),
                new PeltGetStandardsCommand(),
                new PeltGetStandardCommand(),
                new PeltGetDateTimeCommand(),
                // set data
                new PeltSetOrganizerCommand(),
                new PeltSetStandardCommand(),
                // delete
                new PeltDeleteOrganizerCommand(),
                new PeltDeleteMeasureSeriesCommand(),
                new PeltDeleteMeasureSeriesListCommand(),
                new PeltDeleteStandardCommand(),
                // firmware
                new PeltUpdateFirmwareCommand(),
                new PeltResetCommand(),
            };

            this.Commands.Add(SystemState.Idle, basicCommands);

            // The Service list holds only addition commands; with no additions it is empty, but
            // the key still exists.
            var addCommands = providerAdditions.SelectMany(p => p.GetServiceCommands()).ToList();
            this.Commands.Add(SystemState.Service, addCommands);

            this.BinaryCommands = new Dictionary<SystemState, List<PeltBinaryInstrumentCommand>>();

            var basicBinaryCommands = new List<PeltBinaryInstrumentCommand>(3) {
                new GetHardwareIdentCommand(),
                new GetInstalledAppInfoCommand(),
                new GetVersionCommand(),
            };

            this.BinaryCommands.Add(SystemState.Idle, basicBinaryCommands);

            var addBinaryCommands = providerAdditions.SelectMany(p => p.GetBinaryServiceCommands()).ToList();
            this.BinaryCommands.Add(SystemState.Service, addBinaryCommands);

            // Each device-specific entry from an addition is filed under its instrument type and
            // the Service state; Dictionary.Add throws if two entries name the same instrument
            // type.
            this.DeviceSpecificCommands = new Dictionary<Tuple<int, SystemState>, List<PeltInstrumentCommand>>();
            foreach (var c in providerAdditions.SelectMany(p => p.GetDeviceSpecificServiceCommands())) {
                this.DeviceSpecificCommands.Add(new Tuple<int, SystemState>(c.Item1, SystemState.Service), c.Item2);
            }

            // Nothing is added to this table here, so binary lookups resolve through
            // BinaryCommands unless an addition answers first.
            this.DeviceSpecificBinaryCommands = new Dictionary<Tuple<int, SystemState>, List<PeltBinaryInstrumentCommand>>();

            // Reported by GetTypeList for every device, ahead of any device-specific types.
            this.UserTypes = new List<UserType>(2) {
                EnumOperations.GetUserType<SystemState>(false),
                EnumOperations.GetUserType<SystemSubstate>(false),
            };

            // Empty after construction; GetTypeList looks it up by instrument type and adds
            // nothing when the key is missing.
            this.DeviceSpecificUserTypes = new Dictionary<int, List<UserType>>();
        }

        #endregion

        #region Properties

        private List<UserType> UserTypes { get; }

        private Dictionary<SystemState, List<PeltInstrumentCommand>> Commands { get; }

        private Dictionary<SystemState, List<PeltBinaryInstrumentCommand>> BinaryCommands { get; }

        private Dictionary<Tuple<int, SystemState>, List<PeltInstrumentCommand>> DeviceSpecificCommands { get; }

        private Dictionary<Tuple<int, SystemState>, List<PeltBinaryInstrumentCommand>> DeviceSpecificBinaryCommands { get; }

        private Dictionary<int, List<UserType>> DeviceSpecificUserTypes { get; }

        #endregion

        #region Static Methods

        /// <summary>
        /// Creates one instance of each PeltInstrumentCommand subclass in the given namespace of
        /// this assembly through its parameterless constructor; Activator.CreateInstance throws for
        /// a subclass that is abstract or lacks one.
        /// </summary>
        private static List<PeltInstrumentCommand> GetAllCommandsInNamespace(string namespaceName) {
            return Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.Namespace == namespaceName && t.IsSubclassOf(typeof(PeltInstrumentCommand)))
                .Select(type => (PeltInstrumentCommand)Activator.CreateInstance(type)).ToList();
        }

        /// <summary>
        /// Serializes an error result that carries the failing command's id and name, plus the
        /// communication exception's id and message.
        /// </summary>
        private static string GetLorvenexComExceptionXml(PeltInstrumentCommand nativeCommand, PeltCommunicationException ce) {
            var result = new DataCommandResult(nativeCommand.CommandId, nativeCommand.Name);
            result.Error = new DataCommandError(ce.ExceptionId, ce.Message);

            return XmlDocumentOperations.ToXml(result);
        }

        /// <summary>
        /// Appends the commands visible in a state, most specific first: device-specific Sterilize,
        /// Service, Idle, then general Sterilize, Service, Idle. Sterilize also pulls in Service
        /// lists. General entries are skipped when their id is already listed, so a device-specific
        /// command hides a general one with the same id. Example: state Service, device-specific
        /// list (type 5, Service) holds id 30, general Service holds 30 and 31; the result is
        /// device 30 then general 31.
        /// </summary>
        private static void GetCommandList<T>(SystemState state, IDeviceInfo device, DataValueCollection items, Dictionary<Tuple<int, SystemState>, List<T>> deviceSpecificDictionary, Dictionary<SystemState, List<T>> dictionary) where T : IPeltInstrumentCommand {
            if (state == SystemState.Sterilize && deviceSpecificDictionary.ContainsKey(new Tuple<int, SystemState>((int)device.InstType, SystemState.Sterilize))) {
                // Device-specific entries are appended with no duplicate check, unlike the general
                // ones below.
                foreach (var c in deviceSpecificDictionary[new Tuple<int, SystemState>((int)device.InstType, SystemState.Sterilize)].Select(c => new DataCommand(c.CommandId, c.Name) { SourceId = BkCom.Src_SpecificDevice })) {
                    items.Items.Add(c);
                }
            }

            if (state == SystemState.Service || state == SystemState.Sterilize) {
                if (deviceSpecificDictionary.ContainsKey(new Tuple<int, SystemState>((int)device.InstType, SystemState.Service))) {
                    foreach (var c in deviceSpecificDictionary[new Tuple<int, SystemState>((int)device.InstType, SystemState.Service)].Select(c => new DataCommand(c.CommandId, c.Name) { SourceId = BkCom.Src_SpecificDevice })) {
                        items.Items.Add(c);
                    }
                }
            }

            if (deviceSpecificDictionary.ContainsKey(new Tuple<int, SystemState>((int)device.InstType, SystemState.Idle))) {
                foreach (var c in deviceSpecificDictionary[new Tuple<int, SystemState>((int)device.InstType, SystemState.Idle)].Select(c => new DataCommand(c.CommandId, c.Name) { SourceId = BkCom.Src_SpecificDevice })) {
                    items.Items.Add(c);
                }
            }

            if (state == SystemState.Sterilize && dictionary.ContainsKey(SystemState.Sterilize)) {
                foreach (var c in dictionary[SystemState.Sterilize].Select(c => new DataCommand(c.CommandId, c.Name) { SourceId = BkCom.Src_SpecificDevice })) {
                    if (items.Items.All(i => i.Id != c.Id)) {
                        items.Items.Add(c);
                    }
                }
            }

            if (state == SystemState.Service || state == SystemState.Sterilize) {
                if (dictionary.ContainsKey(SystemState.Service)) {
                    foreach (var c in dictionary[SystemState.Service].Select(c => new DataCommand(c.CommandId, c.Name) { SourceId = BkCom.Src_SpecificDevice })) {
                        if (items.Items.All(i => i.Id != c.Id)) {
                            items.Items.Add(c);
                        }
                    }
                }
            }

            // Idle commands are listed in every state; the indexer relies on the constructor
            // having added an Idle key to both tables.
            foreach (var c in dictionary[SystemState.Idle].Select(c => new DataCommand(c.CommandId, c.Name) { SourceId = BkCom.Src_SpecificDevice })) {
                if (items.Items.All(i => i.Id != c.Id)) {
                    items.Items.Add(c);
                }
            }
        }

        /// <summary>
        /// Fixed description of the type-list request: a template request command paired with an
        /// empty result.
        /// </summary>
        private static DataCommandResult GetGetTypeListDescription() {
            return new DataCommandResult(BkCom.Cmd_GetCommandDescription, BkCom.GetCommandDescriptionCmd) {
                DestinationId = BkCom.Src_SpecificDevice,
                Data = new DataValueCollection {
                    Items = {
                        new DataCommand(BkCom.Cmd_GetTypeList, BkCom.GetTypeListCmd) {
                            DestinationId = BkCom.Src_SpecificDevice
                        },
                        new DataCommandResult(BkCom.Cmd_GetTypeList, BkCom.GetTypeListCmd) {
                            Data = new DataValueCollection()
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Fixed description of the description request; the CommandId parameter carries 1 as its
        /// sample value.
        /// </summary>
        private static DataCommandResult GetGetCommandDescriptionDescription() {
            return new DataCommandResult(BkCom.Cmd_GetCommandDescription, BkCom.GetCommandDescriptionCmd) {
                DestinationId = BkCom.Src_SpecificDevice,
                Data = new DataValueCollection {
                    Items = {
                        new DataCommand(BkCom.Cmd_GetCommandDescription, BkCom.GetCommandDescriptionCmd) {
                            DestinationId = BkCom.Src_SpecificDevice,
                            Parameters = new ParameterCollection(new DataValueBase[] {
                                new ParameterInt32("CommandId", 1),
                            })
                        },
                        new DataCommandResult(BkCom.Cmd_GetCommandDescription, BkCom.GetCommandDescriptionCmd) {
                            Data = new DataValueCollection(),
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Fixed description of the command-list request, showing the Binary parameter with false
        /// as its sample value.
        /// </summary>
        private static DataCommandResult GetGetCommandListDescription() {
            return new DataCommandResult(BkCom.Cmd_GetCommandDescription, BkCom.GetCommandDescriptionCmd) {
                DestinationId = BkCom.Src_SpecificDevice,
                Data = new DataValueCollection {
                    Items = {
                        new DataCommand(BkCom.Cmd_GetCommandList, BkCom.GetCommandListCmd) {
                            DestinationId = BkCom.Src_SpecificDevice,
                            Parameters = new ParameterCollection(new DataValueBase[] {
                                new ParameterBool("Binary", false),
                            })
                        },
                        new DataCommandResult(BkCom.Cmd_GetCommandList, BkCom.GetCommandListCmd) {
                            Data = new DataValueCollection(),
                        }
                    }
                }
            };
        }

        #endregion

        /// <summary>
        /// Order matters: the device service is taken and devices already connected are registered
        /// before the event handlers are attached and the service is started. A second call throws
        /// while IsRunning is true; any failure is logged and rethrown.
        /// </summary>
        public void Run() {
            try {
                if (this.IsRunning) {
                    throw new InvalidOperationException("Instrument provider already running.");
                }

                this.deviceService = DeviceServiceRegistration.DeviceService;

                this.Logger.LogDebug("Running Pelt instrument provider");

                // Sets the static registry that XmlDocumentOperations.ToXml uses in both send
                // paths.
                XmlDocumentOperations.SerializerRegistry = SerializerRegistries.Complete;

                foreach (var device in this.deviceService.GetConnectedDevices()) {
                    this.HandleDeviceFound(device);
                }

                this.deviceService.DeviceFound += this.HandleDeviceFound;
                this.deviceService.DeviceRemoved += this.HandleDeviceRemoved;

                this.deviceService.Start();

                // Base-class hook, reached only after the device service has started.
                this.OnRun();

                this.Logger.LogInformation("running");
            } catch (Exception ex) {
                this.Logger.LogError(ex, "run failed");
                throw;
            }
        }

        #region InstrumentProvider

        /// <summary>
        /// Plain receive and send do nothing; all work happens in the send-receive overloads.
        /// </summary>
        protected override string OnReceive(InstrumentEntry entry) => null;

        protected override void OnSend(InstrumentEntry entry, DataCommand data) { }

        /// <summary>
        /// Serves XML-style commands and returns the serialized result; unknown ids and command
        /// failures come back as error XML rather than exceptions.
        /// </summary>
        protected override string OnSendReceive(InstrumentEntry entry, DataCommand command) {
            try {
                this.ThrowNoRunning();

                Guard.ThrowArgumentNullException(command);
                Guard.ThrowArgumentNullException(entry);
                Guard.ThrowArgumentNullException(entry.InstrumentInfo);
                Guard.ThrowArgumentNullException(entry.InstrumentInfo.Identifier);

                // The device is matched by serial number; First throws InvalidOperationException
                // when no connected device has that serial, and the outer catch logs and rethrows
                // it.
                var deviceInfo = this.deviceService.GetConnectedDevices().First(f => f.SerialNo == entry.InstrumentInfo.SerialNumber);
                var instrument = this.deviceService.GetInstrument<NativePeltInstrument>(deviceInfo);

                string result;

                if (!command.Id.HasValue) {
                    throw new InvalidOperationException("No command id present.");
                }

                // The three meta commands are answered by the provider itself and never reach the
                // command tables.
                switch (command.Id) {
                    case BkCom.Cmd_GetCommandList: { // id = 1
                            result = XmlDocumentOperations.ToXml(GetCommandList(command, deviceInfo));
                        }
                        break;
                    case BkCom.Cmd_GetCommandDescription: { // id = 2
                            result = XmlDocumentOperations.ToXml(GetCommandDescription(command, deviceInfo));
                        }
                        break;
                    case BkCom.Cmd_GetTypeList: { // id = 6
                            result = XmlDocumentOperations.ToXml(GetTypeList(deviceInfo));
                        }
                        break;
                    default: {
                            // The cached last known state is preferred, and the device is queried
                            // only when none is cached.
                            var state = instrument.GetLastKnownSystemState() ?? instrument.GetSystemState();

                            var cmd = this.GetPeltInstrumentCommand(state, deviceInfo, command.Id.Value, this.DeviceSpecificCommands, this.Commands);

                            // An unresolved id yields an error result with id int.MaxValue, name
                            // "UnknownCommand" and code 534, instead of an exception.
                            if (cmd == null) {
                                var errorCommandResult = new DataCommandResult(int.MaxValue, "UnknownCommand");
                                errorCommandResult.Error = new DataCommandError(534, "Message rejected - Command ID is unknown");
                                return XmlDocumentOperations.ToXml(errorCommandResult);
                            }

                            // Exceptions from the command itself become error XML here; only
                            // failures outside this block reach the outer catch, which logs and
                            // rethrows.
                            try {
                                result = XmlDocumentOperations.ToXml(cmd.RunNative(instrument, entry, command));
                            }
                            catch (PeltCommunicationException ce) {
                                return GetLorvenexComExceptionXml(cmd, ce);
                            }
                            catch (Pelt.DeviceService.InstrumentException ie) {
                                // Instrument exceptions keep their own id and message in the error
                                // result.
                                var errorCommandResult = new DataCommandResult(cmd.CommandId, cmd.Name);
                                errorCommandResult.Error = new DataCommandError(ie.ExceptionId, ie.Message);
                                return XmlDocumentOperations.ToXml(errorCommandResult);
                            }
                            catch (Exception ex) {
                                if (ex is PeltCommunicationException pce && pce.ExceptionId == 1) {
                                    return GetLorvenexComExceptionXml(cmd, pce);
                                }

                                // Any other exception is logged and returned under code 661, with
                                // its message appended to a fixed prefix.
                                var result2 = new DataCommandResult(cmd.CommandId, cmd.Name);
                                string message = "Unexpected exception in instrument command execution.";
                                message += " " + ex.Message;

                                this.Logger.LogError(ex, message);
                                result2.Error = new DataCommandError(661, message);
                                return XmlDocumentOperations.ToXml(result2);
                            }
                        }
                        break;
                }

                return result;
            }
            catch (Exception ex) {
                this.Logger.LogError(ex, "send receive failed");
                throw;
            }
        }

        /// <summary>
        /// Binary send-receive. Additions are asked first, in discovery order, and the first that
        /// sets found wins. Its answer bypasses the running check and the built-in tables.
        /// </summary>
        protected override byte[] OnSendReceive(InstrumentEntry entry, uint commandId, byte[] input, uint destinationId) {
            var deviceInfo = this.deviceService.GetConnectedDevices().First(f => f.SerialNo == entry.InstrumentInfo.SerialNumber);
            var device = this.deviceService.GetInstrument<NativePeltInstrument>(deviceInfo);

            foreach (var additonal in this.providerAdditions) {
                var additonalResult = additonal.OnSendReceive(entry, commandId, input, destinationId, device, out var found);

                if (found) {
                    return additonalResult;
                }
            }

            try {
                this.ThrowNoRunning();

                Guard.ThrowArgumentNullException(entry);
                Guard.ThrowArgumentNullException(entry.InstrumentInfo);
                Guard.ThrowArgumentNullException(entry.InstrumentInfo.Identifier);

                var deviceInfo2 = this.deviceService.GetConnectedDevices().First(f => f.SerialNo == entry.InstrumentInfo.SerialNumber);
                // State is chosen the same way as in the XML path: cached state first, otherwise
                // queried.
                var state = device.GetLastKnownSystemState() ?? device.GetSystemState();

                var cmd = this.GetPeltInstrumentCommand(state, deviceInfo2, (int)commandId, this.DeviceSpecificBinaryCommands, this.BinaryCommands);
                if (cmd == null) {
                    // Unlike the XML path, an unknown binary id throws NotImplementedException,
                    // which is logged and rethrown to the caller.
                    throw new NotImplementedException($"The binary command {commandId} is not supported by this instrument.");
                }

                return cmd.RunNative(device, entry, input);
            }
            catch (Exception ex) {
                this.Logger.LogError(ex, "send receive failed");
                throw;
            }
        }

        /// <summary>
        /// Handlers are detached before the device service stops.
        /// </summary>
        protected override void OnStop() {
            this.deviceService.DeviceFound -= this.HandleDeviceFound;
            this.deviceService.DeviceRemoved -= this.HandleDeviceRemoved;

            this.deviceService.Stop();
        }

        protected override void OnConnect(InstrumentEntry entry) {
            this.Logger.LogInformation("instrument connected '{entry}'", entry);
        }

        protected override void OnDisconnect(InstrumentEntry entry) {
            this.Logger.LogInformation("instrument disconnected '{entry}'", entry);
        }

        /// <summary>
        /// Reports every entry as connected without checking the device.
        /// </summary>
        protected override bool OnIsConnected(InstrumentEntry entry) {
            return true;
        }

        /// <summary>
        /// Event registration is accepted and ignored in both directions.
        /// </summary>
        protected override void OnRegisterEventMessage(InstrumentEntry entry, uint eventId) { }

        protected override void OnUnregisterEventMessage(InstrumentEntry entry, uint eventId) { }

        #endregion

        /// <summary>
        /// CreateInstance(type, true) also accepts non-public parameterless constructors. A type
        /// without one throws, and the exception escapes from the provider's constructor.
        /// </summary>
        private void DiscoverProviderAdditions() {
            this.providerAdditions = new List<IPeltInstrumentProviderAddition>();

            var types = AssemblyUtils.GetExportedTypes(AssemblyUtils.GetAssemblies()).ToList();

            var additions = types.Where(t => t.IsInterface == false && t.IsAbstract == false && typeof(IPeltInstrumentProviderAddition).IsAssignableFrom(t));

            foreach (var type in additions) {
                var c = (IPeltInstrumentProviderAddition)Activator.CreateInstance(type, true);
                this.providerAdditions.Add(c);
            }
        }

        /// <summary>
        /// First throws if no registered instrument has the removed device's serial number.
        /// </summary>
        private void HandleDeviceRemoved(object sender, DeviceEvent e) {
            var instrument = this.Instruments.First(i => i.InstrumentInfo.SerialNumber == e.DeviceInfo.SerialNo);
            this.OnInstrumentRemoved(instrument);
        }

        private void HandleDeviceFound(object sender, DeviceEvent e) {
            this.HandleDeviceFound(e.DeviceInfo);
        }

        private void HandleDeviceFound(IDeviceInfo deviceInfo) {
            var fw = new Version(deviceInfo.FirmwareVersion);

            if (fw.Build == -1) {
                fw = new Version(fw.Major, fw.Minor, 0, 0);
            }

            if (fw.Revision == -1) {
                fw = new Version(fw.Major, fw.Minor, fw.Build, 0);
            }

            var existingInstrument = this.Instruments.FirstOrDefault(i => i.InstrumentInfo.SerialNumber == deviceInfo.SerialNo);

            if (existingInstrument != null) {
                this.OnInstrumentRemoved(existingInstrument);
            }

            this.OnInstrumentAdded(new InstrumentInfo {
                FirmwareVersion = fw,
                Identifier = deviceInfo.DeviceName,
                CatalogNumber = Convert.ToInt32(deviceInfo.CatalogNo),
                InternalNumber = BkCom.Src_SpecificDevice,
                LinkType = LinkType.USB,
                Name = deviceInfo.DeviceName,
                SerialNumber = deviceInfo.SerialNo,
                FamilyType = (int)deviceInfo.InstType,
            });
        }

        /// <summary>
        /// Returns the first command with the id, searched in the same priority as the static
        /// GetCommandList. Device-specific Sterilize and Service are searched only in those states,
        /// then device-specific Idle, then the general lists in the same state order. Example:
        /// state Idle searches only device-specific Idle, then general Idle. Null means no match.
        /// </summary>
        private T GetPeltInstrumentCommand<T>(SystemState state, IDeviceInfo device, int commandId, Dictionary<Tuple<int, SystemState>, List<T>> deviceSpecificCommands, Dictionary<SystemState, List<T>> commands) where T : class, IPeltInstrumentCommand {
            T cmd = null;

            if (state == SystemState.Sterilize) {
                var id = new Tuple<int, SystemState>((int)device.InstType, SystemState.Sterilize);
                if (deviceSpecificCommands.TryGetValue(id, out List<T> list)) {
                    cmd = list.FirstOrDefault(c => c.CommandId == commandId);
                }
            }

            if (cmd == null && (state == SystemState.Service || state == SystemState.Sterilize)) {
                var id = new Tuple<int, SystemState>((int)device.InstType, SystemState.Service);
                if (deviceSpecificCommands.TryGetValue(id, out List<T> list)) {
                    cmd = list.FirstOrDefault(c => c.CommandId == commandId);
                }
            }

            if (cmd == null) {
                var id = new Tuple<int, SystemState>((int)device.InstType, SystemState.Idle);
                if (deviceSpecificCommands.TryGetValue(id, out List<T> list)) {
                    cmd = list.FirstOrDefault(c => c.CommandId == commandId);
                }
            }

            if (cmd == null) {
                if (state == SystemState.Sterilize && this.Commands.ContainsKey(SystemState.Sterilize)) {
                    cmd = commands[SystemState.Sterilize].FirstOrDefault(c => c.CommandId == commandId);
                }
            }

            if (cmd == null && (state == SystemState.Service || state == SystemState.Sterilize)) {
                if (this.Commands.ContainsKey(SystemState.Service)) {
                    cmd = commands[SystemState.Service].FirstOrDefault(c => c.CommandId == commandId);
                }
            }

            if (cmd == null) {
                // Idle is the final fallback for every state; the indexer depends on the Idle key
                // the constructor always adds.
                cmd = commands[SystemState.Idle].FirstOrDefault(c => c.CommandId == commandId);
            }

            return cmd;
        }

        /// <summary>
        /// Guard used by both send paths; it rejects calls while IsRunning is false.
        /// </summary>
        private void ThrowNoRunning() {
            if (this.IsRunning == false) {
                throw new InvalidOperationException("InstrumentProviderPelt is not running.");
            }
        }

        /// <summary>
        /// The first bool parameter selects binary or XML commands; First throws when the request
        /// carries none.
        /// </summary>
        private DataCommandResult GetCommandList(DataCommand command, IDeviceInfo device) {

            var binary = command.Parameters.Items.OfType<ParameterBool>().First().Value;
            var result = new DataCommandResult(BkCom.Cmd_GetCommandList, BkCom.GetCommandListCmd);

            var list = new DataValueCollection();
            this.GetCommandList(device, list, binary);
            result.Data = list;

            return result;
        }

        /// <summary>
        /// For the XML list the three meta commands lead, ahead of every table entry. The binary
        /// list contains only table entries.
        /// </summary>
        private void GetCommandList(IDeviceInfo device, DataValueCollection items, bool binary) {
            if (!binary) {
                items.Items.Add(new DataCommand(BkCom.Cmd_GetCommandList, BkCom.GetCommandListCmd) { SourceId = BkCom.Src_SpecificDevice });
                items.Items.Add(new DataCommand(BkCom.Cmd_GetCommandDescription, BkCom.GetCommandDescriptionCmd) { SourceId = BkCom.Src_SpecificDevice });
                items.Items.Add(new DataCommand(BkCom.Cmd_GetTypeList, BkCom.GetTypeListCmd) { SourceId = BkCom.Src_SpecificDevice });
            }

            // The instrument is found again by the device's serial number, so the state used is
            // the device's current or cached one.
            var instrument = this.deviceService.GetInstrument<NativePeltInstrument>(this.deviceService.GetConnectedDevices().First(f => f.SerialNo == device.SerialNo));

            var state = instrument.GetLastKnownSystemState() ?? instrument.GetSystemState();

            if (binary) {
                GetCommandList(state, device, items, this.DeviceSpecificBinaryCommands, this.BinaryCommands);
            }
            else {
                GetCommandList(state, device, items, this.DeviceSpecificCommands, this.Commands);
            }

        }

        /// <summary>
        /// The first Int32 parameter is the requested id, and the meta ids get fixed descriptions.
        /// Other ids are resolved among XML commands first, then binary ones, under the device's
        /// current state. If neither matches, the InvalidOperationException reaches OnSendReceive,
        /// which logs and rethrows it.
        /// </summary>
        private DataCommandResult GetCommandDescription(DataCommand command, IDeviceInfo device) {
            var commandId = command.Parameters.Items.OfType<ParameterInt32>().First().Value;

            if (commandId == BkCom.Cmd_GetCommandList) {
                return GetGetCommandListDescription();
            }
            else if (commandId == BkCom.Cmd_GetCommandDescription) {
                return GetGetCommandDescriptionDescription();
            }
            else if (commandId == BkCom.Cmd_GetTypeList) {
                return GetGetTypeListDescription();
            }
            else {
                var instrument = this.deviceService.GetInstrument<NativePeltInstrument>(this.deviceService.GetConnectedDevices().First(f => f.SerialNo == device.SerialNo));

                var state = instrument.GetLastKnownSystemState() ?? instrument.GetSystemState();

                var cmd = this.GetPeltInstrumentCommand(state, device, commandId, this.DeviceSpecificCommands, this.Commands);

                DataValueCollection description;

                if (cmd == null) {
                    var cmdBin = this.GetPeltInstrumentCommand(state, device, commandId, this.DeviceSpecificBinaryCommands, this.BinaryCommands);

                    if (cmdBin == null) {
                        throw new InvalidOperationException("Invalid command id");
                    }

                    description = cmdBin.GetCommandDescription();
                }
                else {
                    description = cmd.GetCommandDescription();
                }

                return new DataCommandResult(BkCom.Cmd_GetCommandDescription, BkCom.GetCommandDescriptionCmd) {
                    DestinationId = BkCom.Src_SpecificDevice,
                    Data = description,
                };
            }
        }

        /// <summary>
        /// Common user types are added first, then any registered for the device's instrument type.
        /// </summary>
        private DataCommandResult GetTypeList(IDeviceInfo device) {
            var result = new DataCommandResult(BkCom.Cmd_GetTypeList, BkCom.GetTypeListCmd);
            var typeList = new UserTypeCollection();

            foreach (var type in this.UserTypes) {
                typeList.AddType(type);
            }

            if (this.DeviceSpecificUserTypes.TryGetValue((int)device.InstType, out List<UserType> types)) {
                foreach (var type in types) {
                    typeList.AddType(type);
                }
            }

            result.Data = typeList;

            return result;
        }
    }
}
