/*
 * Converts between arrays of OrganizerInfo and the DataValueCollection payload of the aggregated
 * organizer-info command. WriteOrganizerInfo turns one OrganizerInfo into a collection named
 * OrganizerInfo, holding named scalar fields and a nested Parameter1List. The two
 * ReadOrganizerInfo overloads reverse that mapping by looking each field up by name. ParseResult
 * and GetResultData apply these helpers to each element of the outer collection, and
 * GetMeasureSeriesDescription reuses them for the organizer info nested in a measure series.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Instruments.Pelt.Data;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    /// <summary>
    /// GetAggregatedOrganizerInfos – Holt eine Liste der OrganizerInfos aller Fachtypen.
    /// </summary>
    class GetAggregatedOrganizerInfosDescription : ClassicCommandDescription<OrganizerInfo[], DataValueCollection>
    {
        /// <summary>
        /// Konstruktor für die Klasse <see cref="GetAggregatedOrganizerInfosDescription"/>.
        /// </summary>
        public GetAggregatedOrganizerInfosDescription()
            : base((int)InstrumentControlCommands.BYKCMD_GET_AGGREGATED_ORGANIZER_INFOS, "GetAggregatedOrganizerInfos")
        {
        }

        /// <summary>
        /// Builds the wire form of one OrganizerInfo; the collection name OrganizerInfo is what
        /// ReadMeasureSeriesInfo looks up when this collection is nested in a measure series.
        /// </summary>
        internal static DataValueCollection WriteOrganizerInfo(OrganizerInfo deviceOrganizerInfo)
        {
            var dataValueCollection = new DataValueCollection
            {
                Name = "OrganizerInfo",
                Items =
                {
                    new DataValueString()
                    {
                        Name = "FirstModelName",
                        Value = deviceOrganizerInfo.FirstModelName
                    },
                    new DataValueDateTime()
                    {
                        Name="Timestamp",
                        Value = deviceOrganizerInfo.Timestamp
                    },
                    new DataValueGuid()
                    {
                        Name = "Id",
                        Value = deviceOrganizerInfo.Id
                    },
                    new DataValueString()
                    {
                        Name = "DisplayName",
                        Value = deviceOrganizerInfo.DisplayName
                    },
                    new DataValueInt32()
                    {
                        Name = "Index",
                        Value = deviceOrganizerInfo.Index
                    }
                }
            };
            // List entries carry no Name, because the read side selects them by type and keeps
            // only their order.
            var collection = new DataValueCollection() { Name = "Parameter1List" };
            // Parameter1List must not be null here, since foreach over a null list throws a
            // NullReferenceException.
            foreach (var param1 in deviceOrganizerInfo.Parameter1List)
            {
                collection.Items.Add(new DataValueString() { Value = param1 });
            }
            dataValueCollection.Items.Add(collection);
            return dataValueCollection;
        }

        /// <summary>
        /// Rebuilds an OrganizerInfo from a collection written by WriteOrganizerInfo; fields are
        /// found by name, so their order in item does not matter. Index and Id go through the
        /// WithCheck helpers, which take the command as context, while the Timestamp helper takes
        /// none.
        /// </summary>
        internal static OrganizerInfo ReadOrganizerInfo(InstrumentCommand command, DataValueCollection item)
        {
            OrganizerInfo info = new OrganizerInfo()
            {
                FirstModelName = item.GetValueString("FirstModelName"),
                DisplayName = item.GetValueString("DisplayName"),
                Index = item.GetValueInt32WithCheck(command, "Index"),
                Id = item.GetValueGuidWithCheck(command, "Id"),
                Timestamp = item.GetValueDateTimeWithCheck("Timestamp")
            };

            // Only DataValueString entries are kept, in their stored order, so a list A, B written
            // by WriteOrganizerInfo reads back as A, B; items of other types are skipped by
            // OfType.
            var parameter1List = item.GetItem<DataValueCollection>("Parameter1List");

            info.Parameter1List = (from dvs in parameter1List.Items.OfType<DataValueString>()
                                   select dvs.Value).ToList();
            return info;
        }

        /// <summary>
        /// Same mapping as the overload above, but it passes a command description instead of an
        /// executed InstrumentCommand to the WithCheck helpers, which lets ReadMeasureSeriesInfo
        /// use it while parsing parameters.
        /// </summary>
        internal static OrganizerInfo ReadOrganizerInfo(ClassicCommandDescription command, DataValueCollection item)
        {
            OrganizerInfo info = new OrganizerInfo()
            {
                FirstModelName = item.GetValueString("FirstModelName"),
                DisplayName = item.GetValueString("DisplayName"),
                Index = item.GetValueInt32WithCheck(command, "Index"),
                Id = item.GetValueGuidWithCheck(command, "Id"),
                Timestamp = item.GetValueDateTimeWithCheck("Timestamp")
            };

            var parameter1List = item.GetItem<DataValueCollection>("Parameter1List");

            info.Parameter1List = (from dvs in parameter1List.Items.OfType<DataValueString>()
                                   select dvs.Value).ToList();
            return info;
        }

        /// <summary>
        /// Interpretiert das ClassicCommand-Ergebnis.
        /// </summary>
        /// <param name="command">Ausgeführtes InstrumentCommand.</param>
        /// <param name="data">Gesamte Nutzinformationen des Antworttelegramms.</param>
        /// <returns>Liste der OrganizerInfos.</returns>
        public override OrganizerInfo[] ParseResult(InstrumentCommand command, DataValueCollection data)
        {
            var orgInfos = new List<OrganizerInfo>();
            // Only nested collections count as entries; other item types at the top level are
            // skipped, and an empty payload yields an empty array.
            foreach (DataValueCollection item in data.Items.OfType<DataValueCollection>())
            {
                OrganizerInfo info = ReadOrganizerInfo(command, item);
                orgInfos.Add(info);
            }
            return orgInfos.ToArray();
        }

        /// <summary>
        /// Sample argument holding one OrganizerInfo whose only set field is a one-entry
        /// Parameter1List.
        /// </summary>
        protected override OrganizerInfo[] GetDescriptionArgument()
        {
            return new OrganizerInfo[1]
            {
                new OrganizerInfo()
                {
                   Parameter1List = new List<string>(1){"Example"}
                }
            };
        }

        protected override DataValueCollection GetResultData(OrganizerInfo[] result)
        {
            // The outer collection stays unnamed because ParseResult selects entries by type, not
            // by name; writing two infos and parsing the result gives them back in the same order.
            var dvc = new DataValueCollection();
            foreach (OrganizerInfo orgInfo in result)
            {
                var innerDvc = WriteOrganizerInfo(orgInfo);
                dvc.Items.Add(innerDvc);
            }
            return dvc;
        }
    }
}
