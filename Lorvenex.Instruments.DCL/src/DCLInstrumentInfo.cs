/*
 * Holds one instrument record as snake_case properties and converts it into a
 * DCLWrapperInstrumentInfo. The raw id becomes the connection id, and a prefixed form of it
 * becomes the instrument identifier used as the key elsewhere.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using System;

namespace Lorvenex.Instruments
{
    internal class DCLInstrumentInfo
    {
        public int app_type { get; set; }

        public int family_type { get; set; }

        public int sub_family_type { get; set; }

        public string? serial_number { get; set; }

        public int catalog_number { get; set; }

        public string? instrument_name { get; set; }

        public string? firmware_version { get; set; }

        public int instrument_number { get; set; }

        public string? id { get; set; }

        public bool online { get; set; }

        public double last_seen_epoch { get; set; }

        /// <summary>
        /// For example, id "abc" gives "DCL_abc".
        /// </summary>
        public string GetIdentifier() => "DCL_" + id;

        /// <summary>
        /// The null-forgiving operators only silence warnings. new Version throws if
        /// firmware_version is null or not in major.minor[.build[.revision]] form. app_type, online
        /// and last_seen_epoch are not copied.
        /// </summary>
        public DCLWrapperInstrumentInfo ToInstrumentInfo()
        {
            return new DCLWrapperInstrumentInfo
            {
                ConnectionId = id!,
                InstrumentInfo = new InstrumentInfo
                {
                    InstrumentName = instrument_name!,
                    SerialNumber = serial_number!,
                    Identifier = GetIdentifier(),
                    CatalogNumber = catalog_number,
                    InternalNumber = instrument_number,
                    LinkType = LinkType.DCL,
                    FirmwareVersion = new Version(firmware_version!),
                    FamilyType = family_type,
                    SubfamilyType = sub_family_type
                }
            };
        }
    }
}
