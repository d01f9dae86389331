/*
 * Converts the instrument-info reply, a collection of named values, into an InstrumentProperties
 * object and back. Family and subfamily ids are resolved through FamilyTypes, and version strings
 * are parsed into System.Version. GetResultData writes the same names, using defaults for missing
 * values.
 */
using System;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.Hardware;
using Lorvenex.Instruments.InstrumentCommands;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    class GetInstrumentInfoDescription : ClassicCommandDescription<InstrumentProperties,DataValueCollection>
    {
        public GetInstrumentInfoDescription()
            : base((int)InstrumentControlCommands.BYKCMD_GET_INSTRUMENT_INFO, "GetInstrumentInfo")
        {
        }

        public override InstrumentProperties ParseResult(InstrumentCommand command, DataValueCollection data)
        {
            var family = data.GetValueInt32("FamilyType");
            var subFamily = data.GetValueInt32("SubFamilyType");
            // The subfamily is looked up only on a resolved family, so a missing FamilyType leaves
            // both the family and the subfamily null.
            var familyType = family != null ? FamilyTypes.GetFamily((uint)family.Value) : null;
            var subFamilyType = subFamily != null && familyType != null ? familyType.GetSubfamily((uint)subFamily) : null;

            return new InstrumentProperties(
                data.GetValueString("UnitIdentCode"),
                data.GetValueString("SerialNumber"),
                data.GetValueInt32("CatalogNumber"),
                Version.Parse(data.GetValueString("BootloaderVersion")),
                Version.Parse(data.GetValueString("FirmwareVersion")),
                data.GetValueString("MechOpticVersion"),
                data.GetValueInt32("InstrumentNumber"),
                familyType,
                subFamilyType,
                data.GetValueString("BoardSerialNumber"),
                data.GetValueDateTime("CertificationDate"),
                Version.TryParse(data.GetValueString("RescueVersion"), out var result) ? result : null);
        }

        /// <summary>
        /// Writes every field except CertificationDate unconditionally. A null family, subfamily,
        /// catalog number or instrument number is written as 0, and a null version as an empty
        /// string.
        /// </summary>
        protected override DataValueCollection GetResultData(InstrumentProperties result)
        {
            var dvc = new DataValueCollection();
            dvc.Items.Add(new DataValueInt32() { Name = "FamilyType", Value = (int)(result.FamilyType?.Id ?? 0) });
            dvc.Items.Add(new DataValueInt32() { Name = "SubFamilyType", Value = (int)(result.SubfamilyType?.Id ?? 0) });
            dvc.Items.Add(new DataValueString() { Name = "UnitIdentCode", Value = result.UnitIdentCode });
            dvc.Items.Add(new DataValueString() { Name = "SerialNumber", Value = result.SerialNumber });
            dvc.Items.Add(new DataValueInt32() { Name = "CatalogNumber", Value = (int)(result.CatalogNumber ?? 0) });
            dvc.Items.Add(new DataValueString() { Name = "BootloaderVersion", Value = result.BootloaderVersion?.ToString() ?? "" });
            dvc.Items.Add(new DataValueString() { Name = "FirmwareVersion", Value = result.FirmwareVersion?.ToString() ?? "" });
            dvc.Items.Add(new DataValueString() { Name = "MechOpticVersion", Value = result.MechOpticVersion });
            dvc.Items.Add(new DataValueInt32() { Name = "InstrumentNumber", Value = (int)(result.InstrumentNumber ?? 0) });
            dvc.Items.Add(new DataValueString() { Name = "BoardSerialNumber", Value = result.BoardSerialNumber });
            // The date entry is left out entirely when unset, rather than written with a default
            // value.
            if (result.CertificationDate.HasValue)
                dvc.Items.Add(new DataValueDateTime() { Name = "CertificationDate", Value = result.CertificationDate.Value});
            dvc.Items.Add(new DataValueString() { Name = "RescueVersion", Value = result.RescueVersion?.ToString() ?? "" });
            return dvc;
        }
    }
}
