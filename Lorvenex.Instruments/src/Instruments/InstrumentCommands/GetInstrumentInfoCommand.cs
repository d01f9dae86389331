/*
 * Reads identity and version data with command 4 and builds InstrumentProperties from the named
 * values of the reply collection.
 */
using Lorvenex.Data;
using Lorvenex.Instruments.Hardware;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetInstrumentInfoCommand : InstrumentXmlCommand<InstrumentProperties, DataValueCollection>
    {        
        public GetInstrumentInfoCommand(Instrument instrument) : base(instrument, 4, "GetInstrumentInfo")
        {
        }

        public InstrumentProperties Run()
        {
            return this.DoRun();
        }
        
        protected override InstrumentProperties HandleResultReturn(DataValueCollection items)
        {
            var familyType = items.GetValueInt32("FamilyType");
            var subFamilyType = items.GetValueInt32("SubFamilyType");
            // The subfamily is resolved only when a family was found, so a missing FamilyType
            // leaves both family and subfamily null.
            var family = familyType.HasValue ? FamilyTypes.GetFamily((uint)familyType.Value) : null;
            var subFamily = subFamilyType.HasValue && family != null ? family.GetSubfamily((uint)subFamilyType.Value) : null;
            
            // Version.Parse throws when either version string is missing or malformed; a string
            // such as "2.1.4" parses to 2.1.4. The Int32 and date values pass on as read and can
            // be null.
            return new InstrumentProperties(
                items.GetValueString("UnitIdentCode"),
                items.GetValueString("SerialNumber"),
                items.GetValueInt32("CatalogNumber"),
                System.Version.Parse(items.GetValueString("BootloaderVersion")),
                System.Version.Parse(items.GetValueString("FirmwareVersion")),
                items.GetValueString("MechOpticVersion"),
                items.GetValueInt32("InstrumentNumber"),
                family,
                subFamily,
                items.GetValueString("BoardSerialNumber"),
                items.GetValueDateTime("CertificationDate")
                );
        }
    }
}
