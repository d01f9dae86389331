/*
 * Exposes to COM a factory that turns an instrument manager and an instrument entry into a new
 * Instrument, rejecting a null for either argument.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml.XPath;

using Lorvenex.Data.Communication;
using Lorvenex.Instruments.COM;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.COM
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Lorvenex.Instruments.InstrumentFactory")]
    [Guid("725EFC15-7AE6-4BF9-9561-F0E93BF69A49")]
    public class InstrumentFactory : IInstrumentFactory
    {
        /// <summary>
        /// Both guards run before the constructor, so a null argument never reaches Instrument.
        /// </summary>
        public IInstrument CreateInstrument(InstrumentManager manager, InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(manager);
            Guard.ThrowArgumentNullException(entry);
            return new Instrument(manager, entry);
        }
    }
}
