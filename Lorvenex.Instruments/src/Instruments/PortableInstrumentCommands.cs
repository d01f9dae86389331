/*
 * Gives access to battery state and switch-off time by fetching the matching command from the
 * instrument with GetCommand and running it. As a command provider it lists those same three
 * commands as XML commands. It reports no binary, composite or nested providers. All members are
 * virtual, so a derived provider can extend either side.
 */
namespace Lorvenex.Instruments
{
    using System.Collections.Generic;

    using Lorvenex.Data;
    using Lorvenex.Instruments.InstrumentCommands;
    using Lorvenex.Internal;

    public class PortableInstrumentCommands : ICommandProvider
    {
        private readonly Instrument instrument;

        public PortableInstrumentCommands(Instrument instrument)
        {
            // The instrument is required up front because every member uses it.
            Guard.ThrowArgumentNullException(instrument);
            this.instrument = instrument;
        }

        public virtual BatteryState GetBatteryState()
        {
            return this.instrument.GetCommand<GetBatteryStateCommand>().Run();
        }

        public virtual void SetSwitchOffTime(int switchOffTime)
        {
            this.instrument.GetCommand<SetSwitchOffTimeCommand>().Run(switchOffTime);
        }

        public virtual int GetSwitchOffTime()
        {
            return this.instrument.GetCommand<GetSwitchOffTimeCommand>().Run();
        }

        /// <summary>
        /// Each enumeration yields new command objects, all bound to the same instrument.
        /// </summary>
        public virtual IEnumerable<InstrumentXmlCommand> SupportedXmlCommands
        {
            get
            {
                yield return new GetBatteryStateCommand(this.instrument);
                yield return new SetSwitchOffTimeCommand(this.instrument);
                yield return new GetSwitchOffTimeCommand(this.instrument);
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
