/*
 * Converts StandardInfo records to and from data-value collections for command 103.
 * WriteStandardInfo and ReadStandardInfo set the field layout and are also used by the
 * measure-series and single-standard descriptions. ParseResult and GetResultData apply them to
 * each child of the reply. Writing fills in values for absent optional fields, so what is read
 * back can differ from what was written.
 */
using System;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Instruments.Pelt.Data;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    internal class GetStandardInfosDescription : ClassicCommandDescription<StandardInfo[], DataValueCollection>
    {
        /// <summary>
        /// Passes the command number 103 and the name "GetStandardInfos" to the base description.
        /// </summary>
        public GetStandardInfosDescription() : base(103, "GetStandardInfos") { }

        internal static DataValueCollection WriteStandardInfo(StandardInfo deviceStandard)
        {
            // The name "StandardInfo" is the one that the measure-series and single-standard
            // readers look up.
            var item = new DataValueCollection { Name = "StandardInfo" };

            item.Items.Add(new DataValueString
            {
                Name = "Name",
                Value = deviceStandard.Name
            });

            item.Items.Add(new DataValueDateTime
            {
                Name = "Timestamp",
                Value = deviceStandard.Timestamp
            });

            item.Items.Add(new DataValueString
            {
                Name = "SerialNumber",
                Value = deviceStandard.SerialNumber
            });

            item.Items.Add(new DataValueString
            {
                Name = "CatalogNumber",
                Value = deviceStandard.CatalogNumber
            });

            // A missing ValuesTimestamp is written as DateTimeOffset.MinValue instead of being
            // left out.
            item.Items.Add(new DataValueDateTime
            {
                Name = "ValuesTimestamp",
                Value = deviceStandard.ValuesTimestamp ?? DateTimeOffset.MinValue
            });

            // An empty or null ValuesSerialNumber falls back to SerialNumber; for example,
            // SerialNumber "A1" with ValuesSerialNumber "" writes "A1".
            item.Items.Add(new DataValueString
            {
                Name = "ValuesSerialNumber",
                Value = string.IsNullOrEmpty(deviceStandard.ValuesSerialNumber) ? deviceStandard.SerialNumber : deviceStandard.ValuesSerialNumber
            });

            // The unsigned Id is stored as an Int32, and in the default unchecked context large
            // values wrap: 4294967295 is written as -1, and the uint cast in ReadStandardInfo
            // turns it back into 4294967295.
            item.Items.Add(new DataValueInt32
            {
                Name = "Id",
                Value = (int)deviceStandard.Id
            });

            item.Items.Add(new DataValueString
            {
                Name = "IlluminantObserver",
                Value = deviceStandard.IlluminantObserver
            });

            // This guid and the two after it are written as Guid.Empty when they are null.
            item.Items.Add(new DataValueGuid()
            {
                Name = "Guid",
                Value = deviceStandard.Guid ?? Guid.Empty
            });
            
            item.Items.Add(new DataValueGuid()
            {
                Name = "ChangeGuid",
                Value = deviceStandard.ChangeGuid ?? Guid.Empty
            });
            
            item.Items.Add(new DataValueGuid()
            {
                Name = "OriginalChangeGuid",
                Value = deviceStandard.OriginalChangeGuid ?? Guid.Empty
            });
            
            return item;
        }

        internal static StandardInfo ReadStandardInfo(DataValueCollection item)
        {
            // Only Timestamp and Id go through the checked helpers; the other fields are read with
            // the plain getters.
            return new StandardInfo(item.GetValueString("Name"))
            {
                Timestamp = InstrumentXmlCommandOperations.GetValueDateTimeWithCheck(item, "Timestamp"),
                SerialNumber = item.GetValueString("SerialNumber"),
                CatalogNumber = item.GetValueString("CatalogNumber"),
                ValuesTimestamp = item.GetValueDateTime("ValuesTimestamp"),
                ValuesSerialNumber = item.GetValueString("ValuesSerialNumber"),
                Id = (uint)InstrumentXmlCommandOperations.GetValueInt32WithCheck(item, "Id"),
                IlluminantObserver = item.GetValueString("IlluminantObserver"),
                Guid = item.GetValueGuid("Guid"),
                ChangeGuid = item.GetValueGuid("ChangeGuid"),
                OriginalChangeGuid = item.GetValueGuid("OriginalChangeGuid"),
            };
        }

        public override StandardInfo[] ParseResult(InstrumentCommand command, DataValueCollection data)
        {
            // Children that are not collections are skipped, so an empty reply gives an empty
            // array.
            return data.Items.OfType<DataValueCollection>().Select(ReadStandardInfo).ToArray();
        }

        protected override DataValueCollection GetResultData(StandardInfo[] result)
        {
            var resultCollection = new DataValueCollection();

            foreach (var deviceStandard in result)
            {
                // Each standard becomes one child collection, in input order.
                var item = WriteStandardInfo(deviceStandard);

                resultCollection.Items.Add(item);
            }
            return resultCollection;
        }
        
        protected override StandardInfo[] GetDescriptionArgument()
        {
            // The description argument is an empty array.
            return Array.Empty<StandardInfo>();
        }
    }
}
