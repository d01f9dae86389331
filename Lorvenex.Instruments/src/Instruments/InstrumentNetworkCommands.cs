namespace Lorvenex.Instruments
{
    using System;
    using System.Collections.Generic;
    using Lorvenex.Data;
    using Lorvenex.Instruments.InstrumentCommands;
    using Lorvenex.Internal;

    /// <summary>
    /// A implementation with common available network commands for a <see cref="Instrument"/>.
    /// This class does not implement a real <see cref="ICommandProvider"/>.
    /// </summary>
    public class InstrumentNetworkCommands : ICommandProvider
    {
        /// <summary>
        /// The instrument.
        /// </summary>
        private readonly Instrument instrument;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentNetworkCommands" /> class.
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        /// <exception cref="ArgumentNullException"><paramref>
        ///     <name>instrument</name>
        /// </paramref> is <see langword="null" />.</exception>
        public InstrumentNetworkCommands(Instrument instrument)
        {
            // Rejected here so each command method can use the instrument without checking it.
            Guard.ThrowArgumentNullException(instrument);
            this.instrument = instrument;
        }

        /// <summary>
        /// Handles the get mac address command.
        /// </summary>
        /// <returns></returns>
        public virtual string GetMACAddress()
        {
            var cmd = instrument.GetCommand<NetworkGetMACAddressCommand>();
            // The command is looked up on the instrument at every call, so replacements registered
            // there take effect.
            return cmd.Run();
        }

        /// <summary>
        /// Handles the get DHCP command.
        /// </summary>
        /// <returns></returns>
        public virtual DHCPSettings GetDHCP()
        {
            var cmd = instrument.GetCommand<NetworkGetDHCPCommand>();
            return cmd.Run();
        }

        /// <summary>
        /// Handles the set DHCP command.
        /// </summary>
        /// <returns></returns>
        public virtual void SetDHCP(DHCPSettings settings)
        {
            var cmd = instrument.GetCommand<NetworkSetDHCPCommand>();
            cmd.Run(settings);
        }

        /// <summary>
        /// Gets the supported XML commands.
        /// </summary>
        /// <returns>The supported XML commands as a <see cref="IEnumerable{T}"/> of <see cref="InstrumentXmlCommand" />.</returns>
        public virtual IEnumerable<InstrumentXmlCommand> SupportedXmlCommands
        {
            get
            {
                // Each enumeration creates new command objects bound to this instrument; repeated
                // enumeration does not return the same instances.
                yield return new NetworkGetMACAddressCommand(instrument);
                yield return new NetworkGetDHCPCommand(instrument);
                yield return new NetworkSetDHCPCommand(instrument);
            }
        }

        /// <summary>
        /// Gets the supported binary commands.
        /// </summary>
        /// <returns>The supported binary commands as a <see cref="IEnumerable{T}" /> of <see cref="InstrumentBinaryCommand" />.</returns>
        public virtual IEnumerable<InstrumentBinaryCommand> SupportedBinaryCommands
        {
            get
            {
                // This class offers only XML commands; the binary, composite and provider lists
                // are always empty.
                yield break;
            }
        }

        /// <summary>
        /// Gets the supported composite commands.
        /// </summary>
        /// <returns>The supported composite commands as a <see cref="IEnumerable{T}" /> of <see cref="InstrumentCompositeCommand" />.</returns>
        public virtual IEnumerable<InstrumentCompositeCommand> SupportedCompositeCommands
        {
            get { yield break; }
        }

        /// <summary>
        /// Gets the supported providers.
        /// </summary>
        /// <returns>The supported providers as a <see cref="IEnumerable{T}" /> of <see cref="ICommandProvider" />.</returns>
        public virtual IEnumerable<ICommandProvider> SupportedProvider
        {
            get { yield break; }
        }
    }
}
