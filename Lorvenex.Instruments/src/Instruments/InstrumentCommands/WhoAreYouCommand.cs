/*
 * Sends binary command 99 and turns the first byte of the reply into a WhoAreYouMode.
 */
using System;
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    class WhoAreYouCommand : InstrumentBinaryCommand<WhoAreYouMode>
    {
        public WhoAreYouCommand(Instrument instrument) :
            base(instrument, 99, "WhoAreYou")
        {
        }

        public WhoAreYouMode Run()
        {
            return this.DoRunWithReturn(null);
        }

        protected override WhoAreYouMode GetResult(Byte[] result)
        {
            // A null or empty reply raises InstrumentBinaryDataCommandException with the text "1",
            // the one byte required. Any bytes after the first are ignored.
            if (result == null || result.Length < 1)
            {
                throw new InstrumentBinaryDataCommandException(this, result, "1");
            }
            return (WhoAreYouMode)result[0];
        }
    }
}
