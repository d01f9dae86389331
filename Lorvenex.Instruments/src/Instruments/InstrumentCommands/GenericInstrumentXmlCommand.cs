/*
 * Wraps a command whose shape the connected instrument describes at runtime, and sends it as XML
 * through the instrument's manager. When first needed, MakeReady asks the instrument for the
 * description that matches the source command's id. It caches the described data command, its
 * result template, the required data type and whether parameters exist, and every public property
 * calls MakeReady before reading these fields. Run, Send and Receive each call ThrowReady and pass
 * XML through the virtual OnRun, OnSend or OnReceive. Each stores the elapsed time in
 * LastExecutionDuration, and logs and rethrows any exception.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data.Communication;
    using Lorvenex.Instruments.Hardware;
    using Lorvenex.Internal;
    using Microsoft.Extensions.Logging;
    using System;
    using System.Diagnostics;
    using System.Linq;

    public class GenericInstrumentXmlCommand: InstrumentCommand
    {
        /// <summary>
        /// Supplies only the command id used to look up the description and the DestinationId
        /// copied onto the described command.
        /// </summary>
        private DataCommand sourceCommand;
        /// <summary>
        /// Described command fetched from the instrument; null means MakeReady has not yet reached
        /// the point of storing it.
        /// </summary>
        private DataCommand dataCommand;
        private DataCommandResult resultCommmand;
        /// <summary>
        /// Runtime type of the data value the description carries; null means the command takes no
        /// data.
        /// </summary>
        private Type requiredDataType;
        private bool areParameterRequired;

        public GenericInstrumentXmlCommand(Instrument instrument, DataCommand sourceCommand, int commandId, string name) : base(instrument, commandId, name)
        {
            Guard.ThrowArgumentNullException(sourceCommand);
            this.sourceCommand = sourceCommand;            
        }

        /// <summary>
        /// Reading this property or any of the ones below can query the instrument, because each
        /// calls MakeReady first.
        /// </summary>
        public DataCommand DataCommand
        {
            get
            {
                this.MakeReady();
                return this.dataCommand;
            }
        }

        public DataCommandResult DataCommandResult
        {
            get
            {
                this.MakeReady();
                return this.resultCommmand;
            }
        }

        /// <summary>
        /// True when the described command arrived with a data value, whose runtime type then sets
        /// RequiredDataType.
        /// </summary>
        public bool IsDataRequired
        {
            get
            {
                this.MakeReady();
                return this.requiredDataType != null;
            }
        }

        public Type RequiredDataType
        {
            get
            {
                this.MakeReady();
                return this.requiredDataType;
            }
        }

        public bool AreParameterRequired
        {
            get
            {
                this.MakeReady();
                return this.areParameterRequired;
            }
        }

        /// <summary>
        /// Does not call MakeReady, so this stays false until a property or a Run, Send or Receive
        /// call has loaded the description.
        /// </summary>
        public override bool IsReady => base.IsReady && this.dataCommand != null;

        /// <summary>
        /// Sends the described command, optionally with new data, and returns the instrument's XML
        /// reply.
        /// </summary>
        public string Run(Data.DataValueBase data)
        {
            try
            {
                ThrowReady();
                // A null data argument leaves the data already on the cached command in place, and
                // data passed to a command that needs none is ignored.
                if(data != null && IsDataRequired)
                {
                    // IsInstanceOfType accepts the exact required type or any type derived from
                    // it; if the description carried a DataValueCollection, only that type or a
                    // subclass passes.
                    if(!RequiredDataType.IsInstanceOfType(data))
                    {
                        throw new InstrumentCommandException(this, string.Format("Command required data with type '{0}'.", RequiredDataType));
                    }
                    // The value is stored on the cached command, so later calls to Send without
                    // arguments send it too.
                    this.DataCommand.Data = data;
                }                

                var input = XmlDocumentOperations.ToXml(DataCommand, Instrument, true);
                Stopwatch sw = new Stopwatch();
                sw.Start();
                var outputString = OnRun(input);
                sw.Stop();
                // The timing covers only the exchange in OnRun, not the XML serialization above
                // it.
                LastExecutionDuration = sw.Elapsed;
                return outputString;
            }
            catch(Exception ex)
            {
                Logger.LogError(ex, "error with command result {{Name={0};Id={1}}} from '{2}'", Name, CommandId, Instrument);                                                                                                                                
                throw;
            }            
        }

        /// <summary>
        /// Sends caller-built XML unchanged; ThrowReady still runs, so the description is loaded
        /// and the data checks apply even though the cached command is not serialized.
        /// </summary>
        public string Run(string input)
        {
            try
            {
                ThrowReady();
                Stopwatch sw = new Stopwatch();
                sw.Start();
                var outputString = OnRun(input);
                sw.Stop();
                LastExecutionDuration = sw.Elapsed;
                return outputString;
            }
            catch(Exception ex)
            {
                Logger.LogError(ex, "error with command result {{Name={0};Id={1}}} from '{2}'", Name, CommandId, Instrument);
                throw;
            }
        }

        /// <summary>
        /// Serializes the cached command with whatever data it currently holds and sends it without
        /// waiting for a reply.
        /// </summary>
        public void Send()
        {
            try
            {
                ThrowReady();
                var input = XmlDocumentOperations.ToXml(DataCommand, Instrument, true);
                Stopwatch sw = new Stopwatch();
                sw.Start();
                OnSend(input);                
                sw.Stop();
                LastExecutionDuration = sw.Elapsed;
            }
            catch(Exception ex)
            {
                Logger.LogError(ex, "error with command {{Name={0};Id={1}}} from '{2}'", Name, CommandId, Instrument);                
                throw;
            }
        }

        public void Send(string input)
        {
            try
            {
                ThrowReady();
                Stopwatch sw = new Stopwatch();
                sw.Start();
                OnSend(input);
                sw.Stop();
                LastExecutionDuration = sw.Elapsed;
            }
            catch(Exception ex)
            {
                Logger.LogError(ex, "error with command {{Name={0};Id={1}}} from '{2}'", Name, CommandId, Instrument);                
                throw;
            }
        }

        /// <summary>
        /// Reads one reply through the instrument's manager without sending anything first.
        /// </summary>
        public string Receive()
        {
            try
            {
                ThrowReady();
                Stopwatch sw = new Stopwatch();
                sw.Start();
                var outputString = OnReceive();
                sw.Stop();
                LastExecutionDuration = sw.Elapsed;
                return outputString;
            }
            catch(Exception ex)
            {
                Logger.LogError(ex, "error with command {{Name={0};Id={1}}} from '{2}'", Name, CommandId, Instrument);                
                throw;
            }
        }

        /// <summary>
        /// Subclasses can override these three hooks to change the transport; each calls ThrowReady
        /// again, so readiness is checked both here and in the public caller.
        /// </summary>
        protected virtual string OnRun(string input)
        {
            Guard.ThrowArgumentNullException(input); 
            ThrowReady();            
            Logger.LogDebug("send/receive command xml {{Name={0};Id={1}}} to '{2}': {3}", Name, CommandId, Instrument, input);
            return this.Instrument.InstrumentManager.SendReceive(Instrument, input);
        }

        protected virtual void OnSend(string input)
        {
            Guard.ThrowArgumentNullException(input);            
            ThrowReady();
            Logger.LogDebug("send command xml {{Name={0};Id={1}}} to '{2}': {3}", Name, CommandId, Instrument, input);
            this.Instrument.InstrumentManager.Send(Instrument, input);
        }

        protected virtual string OnReceive()
        {            
            ThrowReady();
            Logger.LogDebug("receive command xml {{Name={0};Id={1}}} from '{2}'", Name, CommandId, Instrument);
            return Instrument.InstrumentManager.Receive(Instrument);
        }

        /// <summary>
        /// Loads and caches the command description; once dataCommand is set, every later call
        /// returns at once without asking the instrument again.
        /// </summary>
        public void MakeReady()
        {
            if(this.dataCommand != null)
            {
                return;
            }

            try
            {
                // The connection is checked first because the lookup below is a query to the
                // instrument.
                this.ThrowInstrumentNotConnected();
                // Id must have a value here; a source command without an id fails at .Value.
                var cmdDescr = Instrument.GetCommandDescription(sourceCommand.Id.Value);
                
                this.resultCommmand = cmdDescr.DataCommandResult;
                this.dataCommand = cmdDescr.DataCommand;                
                // Overwrites the description's destination so the command goes where the source
                // command addressed it.
                this.dataCommand.DestinationId = sourceCommand.DestinationId;

                // A description without a result part is treated as a failed lookup.
                if(this.resultCommmand == null)
                {
                    throw new InvalidOperationException("Analysis of command '" + this.dataCommand.Name + "' failed.");
                }                

                this.requiredDataType = this.dataCommand.Data?.GetType();
                // Parameters count as required only when the collection exists and holds at least
                // one item.
                this.areParameterRequired = this.dataCommand.Parameters != null && this.dataCommand.Parameters.Items.Count > 0;

                // Only the first UserTypeCollection among the command's items is read, and only a
                // GenericInstrument has a user-type cache to merge it into.
                var userTypeCollection = this.dataCommand.Items.OfType<Data.UserTypeCollection>().FirstOrDefault();
                if(userTypeCollection != null && this.Instrument is GenericInstrument)
                {
                    var known = ((GenericInstrument)Instrument).GetCachedUserTypes();
                    foreach(var type in userTypeCollection.Types)
                    {
                        // Types are matched by name, so a type whose name is already cached is
                        // skipped even if its definition differs.
                        if(!known.Types.Any(u => u.Name == type.Name))
                        {
                            known.AddType(type);
                        }                        
                    }
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Throws unless the instrument is connected, the description is loaded, and any required
        /// data is present and of the required type.
        /// </summary>
        protected void ThrowReady()
        {
            this.ThrowInstrumentNotConnected();            
            this.MakeReady();
            // These checks matter when Data has been replaced after loading; right after MakeReady
            // a set required type implies the template data is non-null and matches it.
            if(IsDataRequired && this.DataCommand.Data == null)
            {
                throw new InstrumentCommandException(this, "Command required data.");
            }
            if(IsDataRequired && !RequiredDataType.IsInstanceOfType(this.DataCommand.Data))
            {
                throw new InstrumentCommandException(this, string.Format("Command required data with type '{0}'.", RequiredDataType));
            }
        }
    }
}
