/*
 * Pairs an instrument's InstrumentInfo with the identifier of the provider that lists it, together
 * with family and subfamily names, each stored through SetProperty. IInstrumentEntry sees the same
 * InstrumentInfo object, typed as IInstrumentInfo, through an explicit implementation. ToString
 * writes all four fields in one line.
 */
using Lorvenex.Data.COM;

namespace Lorvenex.Data.Communication
{
    /// <summary>
    /// An instrument as a provider lists it: its InstrumentInfo, the provider that reaches it and
    /// the names of its family and subfamily.
    /// </summary>
    public class InstrumentEntry : NotifyPropertyChanged, IInstrumentEntry
    {
        private InstrumentInfo instrumentInfo;
        private string providerIdentifier;
        private string familyName;
        private string subfamilyName;

        public InstrumentEntry()
        {
        }

        /// <summary>
        /// Assigns the fields directly rather than through the setters. FamilyName and
        /// SubfamilyName stay null until they are set.
        /// </summary>
        public InstrumentEntry(InstrumentInfo instrumentInfo, string providerIdentifier)
        {
            this.instrumentInfo = instrumentInfo;
            this.providerIdentifier = providerIdentifier;
        }

        public InstrumentInfo InstrumentInfo
        {
            get { return instrumentInfo; }
            set { SetProperty(value, out instrumentInfo, nameof(InstrumentInfo)); }
        }

        public string ProviderIdentifier
        {
            get { return providerIdentifier; }
            set { SetProperty(value, out providerIdentifier, nameof(ProviderIdentifier)); }
        }

        public string FamilyName
        {
            get { return familyName; }
            set { SetProperty(value, out familyName, nameof(FamilyName)); }
        }

        public string SubfamilyName
        {
            get { return subfamilyName; }
            set { SetProperty(value, out subfamilyName, nameof(SubfamilyName)); }
        }

        /// <summary>
        /// Returns the same object as the public property, converted to the interface type.
        /// </summary>
        IInstrumentInfo IInstrumentEntry.InstrumentInfo => InstrumentInfo;

        public override string ToString()
        {
            // Uses the full type name from GetType, where DataValueBase uses the short Name. The
            // doubled braces print literal braces, null fields print as empty text, and Info uses
            // InstrumentInfo's own ToString.
            return string.Format("{0} {{Provider={1};Family={2};Subfamily={3};Info={4}}}", GetType(), ProviderIdentifier, FamilyName, SubfamilyName, InstrumentInfo);
        }
    }
}
