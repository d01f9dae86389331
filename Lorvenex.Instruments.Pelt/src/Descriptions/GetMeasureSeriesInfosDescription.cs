/*
 * Converts the reply of command 140 between a tree of data values and an array of
 * MeasureSeriesInfo. ParseResult reads each child collection into one series, taking required
 * fields through the checked InstrumentXmlCommandOperations helpers. It reads nested standard and
 * organizer data through the static readers of GetStandardInfosDescription and
 * GetOrganizerInfosDescription. GetResultData builds the same tree in reverse with the matching
 * static writers, so the field names used by both directions must stay in step.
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
    internal class GetMeasureSeriesInfosDescription : ClassicCommandDescription<MeasureSeriesInfo[], DataValueCollection>
    {
        /// <summary>
        /// Passes the command number 140 and the name "GetMeasureSeriesInfos" to the base
        /// description.
        /// </summary>
        public GetMeasureSeriesInfosDescription() : base(140, "GetMeasureSeriesInfos") { }

        public override MeasureSeriesInfo[] ParseResult(InstrumentCommand command, DataValueCollection data)
        {
            var result = new List<MeasureSeriesInfo>();

            // Only child items that are DataValueCollection become series, and other item types
            // are skipped; a reply with no such children gives an empty array.
            foreach (var valueCollection in data.Items.OfType<DataValueCollection>())
            {
                // Name and Timestamp go to the constructor; the Name lookup is given the command,
                // while the later checked lookups are given this description.
                var item = new MeasureSeriesInfo(InstrumentXmlCommandOperations.GetValueStringWithCheck(valueCollection, command, "Name"), InstrumentXmlCommandOperations.GetValueDateTimeWithCheck(valueCollection, "Timestamp"));

                item.Id = InstrumentXmlCommandOperations.GetValueInt32WithCheck(valueCollection, this, "Id");
                item.IsDifferenceMode = InstrumentXmlCommandOperations.GetValueBoolWithCheck(valueCollection, this, "IsDifferenceMode");

                // StandardInfo and OrganizerInfo are optional, and a series without them keeps
                // those properties unset.
                var standardInfos = valueCollection.GetItem<DataValueCollection>("StandardInfo");

                if (standardInfos != null)
                    item.StandardInfo = GetStandardInfosDescription.ReadStandardInfo(standardInfos);

                var organizerInfo = valueCollection.GetItem<DataValueCollection>("OrganizerInfo");

                if (organizerInfo != null)
                    item.OrganizerInfo = GetOrganizerInfosDescription.ReadOrganizerInfo(organizerInfo);

                // The Parameters collection is fetched with a check, but only its string values
                // are copied, each keyed by the item's own name.
                var parameters = InstrumentXmlCommandOperations.GetCollection(valueCollection, this, "Parameters");

                foreach (var pdvs in parameters.Items.OfType<DataValueString>())
                    item.Parameters.Add(pdvs.Name, pdvs.Value);

                // SerialNumber and CatalogNumber are read without the checked helpers.
                item.SerialNumber = valueCollection.GetValueString("SerialNumber");

                item.CatalogNumber = valueCollection.GetValueString("CatalogNumber");

                result.Add(item);
            }

            return result.ToArray();
        }

        protected override MeasureSeriesInfo[] GetDescriptionArgument()
        {
            // The sample argument is one series with the literal name "Name" and
            // DateTimeOffset.MinValue as its timestamp.
            return new[] { new MeasureSeriesInfo("Name", DateTimeOffset.MinValue) };
        }

        protected override DataValueCollection GetResultData(MeasureSeriesInfo[] result)
        {
            // The outer collection gets no name, and each series becomes one unnamed child in
            // input order.
            var resultCollection = new DataValueCollection();    
                
            foreach (var measureSeries in result)
            {
                var item = new DataValueCollection()
                {
                    Items =
                    {
                        new DataValueBool
                        {
                            Name = "IsDifferenceMode",
                            Value = measureSeries.IsDifferenceMode
                        },
                        new DataValueDateTime
                        {
                            Name = "Timestamp",
                            Value = measureSeries.Timestamp
                        },
                        new DataValueString
                        {
                            Name = "Name",
                            Value = measureSeries.Name
                        }
                    }
                };

                // Nested collections are added only when present, which matches the null tests in
                // ParseResult.
                if (measureSeries.StandardInfo != null)
                    item.Items.Add(GetStandardInfosDescription.WriteStandardInfo(measureSeries.StandardInfo));

                if (measureSeries.OrganizerInfo != null)
                    item.Items.Add(GetOrganizerInfosDescription.WriteOrganizerInfo(measureSeries.OrganizerInfo));

                // Parameters is built here but appended last, after Id; ParseResult fetches every
                // field by its name, so this order does not affect reading.
                var parameters = new DataValueCollection() { Name = "Parameters" };
                
                foreach (var pair in measureSeries.Parameters)
                {
                    // Each parameter is written as a string value named by its key, which is the
                    // shape ParseResult copies back.
                    parameters.Items.Add(new DataValueString { Name = pair.Key, Value = pair.Value });
                }

                item.Items.Add(new DataValueString
                {
                    Name = "SerialNumber",
                    Value = measureSeries.SerialNumber
                });

                item.Items.Add(new DataValueString
                {
                    Name = "CatalogNumber",
                    Value = measureSeries.CatalogNumber
                });
                
                item.Items.Add(new DataValueInt32
                {
                    Name = "Id",
                    Value = measureSeries.Id
                });

                item.Items.Add(parameters);

                resultCollection.Items.Add(item);
            }

            return resultCollection;
        }
    }
}
