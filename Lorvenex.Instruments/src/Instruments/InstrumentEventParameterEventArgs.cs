/*
 * Event data pairing an instrument entry, which the base class holds, with the decoded event
 * parameter; ToString nests both in double brackets, parameter first.
 */
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments
{
    public class InstrumentEventParameterEventArgs : InstrumentEntryEventArgs
    {
        public InstrumentEventParameter Parameter
        {
            get;
            private set;
        }

        public InstrumentEventParameterEventArgs(InstrumentEntry entry, InstrumentEventParameter parameter)
            : base(entry)
        {
            Parameter = parameter;
        }

        public override string ToString()
        {
            return string.Format("{0} [[{1}][{2}]]", GetType(), Parameter, InstrumentEntry);
        }
    }
}
