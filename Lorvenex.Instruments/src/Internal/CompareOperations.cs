/*
 * Decides whether instrument entries refer to the same instrument, at different levels of
 * strictness. The entries passed in must be non-null. Their InstrumentInfo may be null, which
 * makes the first two comparisons return false.
 */
using Lorvenex.Data.Communication;

namespace Lorvenex.Internal
{
    public static class CompareOperations
    {
        /// <summary>
        /// Strict match: both InstrumentInfo are present, and provider, link type and Identifier
        /// are the same. The serial number must also be non-empty on both sides and equal, so two
        /// entries with empty serials never match even when every other field agrees.
        /// </summary>
        public static bool Equal(InstrumentEntry info1, InstrumentEntry info2)
        {
            return info1.ProviderIdentifier == info2.ProviderIdentifier
                && info1.InstrumentInfo != null
                && info2.InstrumentInfo != null
                && info1.InstrumentInfo.LinkType == info2.InstrumentInfo.LinkType
                && !string.IsNullOrEmpty(info1.InstrumentInfo.SerialNumber)
                && !string.IsNullOrEmpty(info2.InstrumentInfo.SerialNumber)
                && info1.InstrumentInfo.SerialNumber == info2.InstrumentInfo.SerialNumber
                && info1.InstrumentInfo.Identifier == info2.InstrumentInfo.Identifier;
        }

        /// <summary>
        /// Looser match for reconnecting, which ignores Identifier. The provider's serial must be
        /// non-empty and equal either the entry's serial or targetedSerialNumber. Example: provider
        /// serial "A1", entry serial empty and target "A1" gives true.
        /// </summary>
        internal static bool EqualForReconnect(InstrumentEntry providerEntry, InstrumentEntry instrumentEntry, string targetedSerialNumber)
        {
            if (providerEntry.ProviderIdentifier != instrumentEntry.ProviderIdentifier
                || providerEntry.InstrumentInfo == null
                || instrumentEntry.InstrumentInfo == null
                || providerEntry.InstrumentInfo.LinkType != instrumentEntry.InstrumentInfo.LinkType)
            {
                return false;
            }

            if (string.IsNullOrEmpty(providerEntry.InstrumentInfo.SerialNumber))
            {
                return false;
            }
            else
            {
                if (!string.IsNullOrEmpty(instrumentEntry.InstrumentInfo.SerialNumber) && providerEntry.InstrumentInfo.SerialNumber == instrumentEntry.InstrumentInfo.SerialNumber)
                {
                    return true;
                }

                if (!string.IsNullOrEmpty(targetedSerialNumber) && providerEntry.InstrumentInfo.SerialNumber == targetedSerialNumber)
                {
                    return true;
                }

                return false;
            }
        }

        public static bool Equal(InstrumentEntry info, string providerIdentifier, string identifier)
        {
            // InstrumentInfo is read only when the provider identifiers match, and must then be
            // non-null.
            return info.ProviderIdentifier == providerIdentifier && info.InstrumentInfo.Identifier == identifier;
        }
    }
}
