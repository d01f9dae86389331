/*
 * Maps OrganizerInfo objects to and from data-value collections for command 121. The static
 * ReadOrganizerInfo and WriteOrganizerInfo hold the whole field layout. ParseResult and
 * GetResultData apply them to each entry, and GetMeasureSeriesInfosDescription uses them for the
 * organizer nested in a series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Instruments.Pelt.Data;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    internal class GetOrganizerInfosDescription : ClassicCommandDescription<OrganizerInfo[], DataValueCollection>
    {
        /// <summary>
        /// Passes the command number 121 and the name "GetOrganizerInfos" to the base description.
        /// </summary>
        public GetOrganizerInfosDescription() : base(121, "GetOrganizerInfos") { }

        internal static OrganizerInfo ReadOrganizerInfo(DataValueCollection item)
        {
            // Index, Id and Timestamp are read with the checked helpers, the Id as a Guid with no
            // command supplied; the two names are read plainly.
            var info = new OrganizerInfo
            {
                FirstModelName = item.GetValueString("FirstModelName"),
                DisplayName = item.GetValueString("DisplayName"),
                Index = InstrumentXmlCommandOperations.GetValueInt32WithCheck(item, "Index"),
                Id = InstrumentXmlCommandOperations.GetValueGuidWithCheck(item, (InstrumentCommand)null, "Id"),
                Timestamp = InstrumentXmlCommandOperations.GetValueDateTimeWithCheck(item, "Timestamp")
            };

            // The result of GetItem is used without a null test, so a Parameter1List collection is
            // expected in every organizer item.
            var parameters = item.GetItem<DataValueCollection>("Parameter1List");

            // Only string items are kept, in their order, and their names are ignored; for
            // example, items "A" and "B" give the list ["A", "B"].
            info.Parameter1List = parameters.Items.OfType<DataValueString>().Select(dvs => dvs.Value).ToList();

            return info;
        }

        internal static DataValueCollection WriteOrganizerInfo(OrganizerInfo organizerInfo)
        {
            // The collection is named "OrganizerInfo", the name GetMeasureSeriesInfosDescription
            // looks up when reading a series.
            var resultItem = new DataValueCollection { Name = "OrganizerInfo" };

            resultItem.Items.Add(new DataValueString
            {
                Name = "FirstModelName",
                Value = organizerInfo.FirstModelName
            });

            resultItem.Items.Add(new DataValueString
            {
                Name = "DisplayName",
                Value = organizerInfo.DisplayName
            });

            resultItem.Items.Add(new DataValueInt32
            {
                Name = "Index",
                Value = organizerInfo.Index
            });

            resultItem.Items.Add(new DataValueDateTime
            {
                Name = "Timestamp",
                Value = organizerInfo.Timestamp
            });

            resultItem.Items.Add(new DataValueGuid
            {
                Name = "Id",
                Value = organizerInfo.Id
            });

            var parameter1List = new DataValueCollection { Name = "Parameter1List" };

            // ReSharper disable once LoopCanBeConvertedToQuery         
            foreach (var parameter in organizerInfo.Parameter1List)
            {
                // List entries are written without names, since reading uses only their values.
                parameter1List.Items.Add(new DataValueString { Value = parameter });
            }

            resultItem.Items.Add(parameter1List);
            return resultItem;
        }

        public override OrganizerInfo[] ParseResult(InstrumentCommand command, DataValueCollection data)
        {
            // Non-collection children of the reply are skipped.
            return data.Items.OfType<DataValueCollection>().Select<DataValueCollection, OrganizerInfo>(ReadOrganizerInfo).ToArray();
        }

        protected override OrganizerInfo[] GetDescriptionArgument()
        {
            // The sample holds one organizer whose Parameter1List is the single entry "Example",
            // with the other fields left at their defaults.
            return new[]
            {
                new OrganizerInfo { Parameter1List = new List<string>(1) { "Example" } }
            };
        }

        protected override DataValueCollection GetResultData(OrganizerInfo[] result)
        {
            var resultCollection = new DataValueCollection();

            foreach (var organizerInfo in result)
            {
                // Each organizer becomes one child collection, in input order.
                var resultItem = WriteOrganizerInfo(organizerInfo);

                resultCollection.Items.Add(resultItem);
            }

            return resultCollection;
        }
    }
}
