/*
 * Describes the measure-series command, whose argument is a MeasureSeriesInfo and whose result is
 * a MeasureSeries passed through unchanged. The argument travels as a parameter collection holding
 * one collection named MeasureSeriesInfo. Write builds that collection, and ReadMeasureSeriesInfo
 * reads it back by field name. Optional organizer and standard info are nested through the helpers
 * of GetAggregatedOrganizerInfosDescription and GetStandardInfosDescription.
 */
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Instruments.Pelt.Data;
using System;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    /// <summary>
    /// GetMeasureSeries – Liest die Messreihendaten.
    /// </summary>
    internal class GetMeasureSeriesDescription : ClassicCommandDescription<MeasureSeries, MeasureSeries, MeasureSeriesInfo>
    {
        /// <summary>
        /// Konstruktor für die Klasse <see cref="GetMeasureSeriesDescription"/>.
        /// </summary>
        public GetMeasureSeriesDescription()
            : base((int)InstrumentControlCommands.BYKCMD_GET_MEASURE_SERIES, "GetMeasureSeries")
        {
        }

        /// <summary>
        /// Fields are fetched by name, so the order used by Write does not matter here. Name and
        /// Timestamp are read first because MeasureSeriesInfo takes them in its constructor.
        /// </summary>
        public static MeasureSeriesInfo ReadMeasureSeriesInfo(ClassicCommandDescription command, DataValueCollection item)
        {
            MeasureSeriesInfo measureSeriesInfo = new MeasureSeriesInfo(item.GetValueStringWithCheck(command, "Name"), item.GetValueDateTimeWithCheck("Timestamp"));

            measureSeriesInfo.IsDifferenceMode = item.GetValueBoolWithCheck(command, "IsDifferenceMode");

            // OrganizerInfo and StandardInfo are optional: their presence is checked with GetItem
            // before GetCollection is called, and a missing entry leaves the property unset by
            // this method.
            if (item.GetItem<DataValueCollection>("OrganizerInfo") != null)
            {
                measureSeriesInfo.OrganizerInfo = GetAggregatedOrganizerInfosDescription.ReadOrganizerInfo(command, item.GetCollection(command, "OrganizerInfo"));
            }

            if (item.GetItem<DataValueCollection>("StandardInfo") != null)
            {
                measureSeriesInfo.StandardInfo = GetStandardInfosDescription.ReadStandardInfo(item.GetCollection(command, "StandardInfo"));
            }

            DataValueCollection parameters = item.GetCollection(command, "Parameters");
            // Each string entry becomes a dictionary pair keyed by its Name, and entries of other
            // types are ignored; ToDictionary throws ArgumentException when two entries share a
            // name.
            measureSeriesInfo.Parameters = parameters.Items.OfType<DataValueString>()
                .ToDictionary(s => s.Name, s => s.Value);

            measureSeriesInfo.Id = item.GetValueInt32WithCheck(command, "Id");
            measureSeriesInfo.Guid = item.GetValueGuidWithCheck(command, "Guid");
            measureSeriesInfo.SerialNumber = item.GetValueString("SerialNumber");
            measureSeriesInfo.CatalogNumber = item.GetValueString("CatalogNumber");
            return measureSeriesInfo;
        }

        /// <summary>
        /// Builds the collection named MeasureSeriesInfo that ParseParameterCollection looks for;
        /// the nested OrganizerInfo and StandardInfo collections are added only when set, matching
        /// the optional reads.
        /// </summary>
        internal static DataValueCollection Write(MeasureSeriesInfo measureSeriesInfo)
        {
            DataValueCollection dataValueCollection = new DataValueCollection()
            {
                Name = "MeasureSeriesInfo",
                Items =
                {
                    new DataValueBool()
                    {
                        Name = "IsDifferenceMode",
                        Value = measureSeriesInfo.IsDifferenceMode
                    }
                }
            };

            if (measureSeriesInfo.OrganizerInfo != null)
            {
                dataValueCollection.Items.Add(GetAggregatedOrganizerInfosDescription.WriteOrganizerInfo(measureSeriesInfo.OrganizerInfo));
            }

            if (measureSeriesInfo.StandardInfo != null)
            {
                dataValueCollection.Items.Add(GetStandardInfosDescription.WriteStandardInfo(measureSeriesInfo.StandardInfo));
            }
            dataValueCollection.Items.Add(new DataValueDateTime()
            {
                Name = "Timestamp",
                Value = measureSeriesInfo.Timestamp
            });
            dataValueCollection.Items.Add(new DataValueString()
            {
                Name = "Name",
                Value = measureSeriesInfo.Name
            });

            var collection = new DataValueCollection() { Name = "Parameters" };
            // Parameters must not be null; each pair is stored as a string value named after its
            // key, so Mode mapped to Fast becomes an entry named Mode with value Fast.
            foreach (var param in measureSeriesInfo.Parameters)
            {
                collection.Items.Add(new DataValueString() { Value = param.Value, Name = param.Key });
            }
            dataValueCollection.Items.Add(collection);

            dataValueCollection.Items.Add(new DataValueInt32()
            {
                Name = "Id",
                Value = measureSeriesInfo.Id
            });
            dataValueCollection.Items.Add(new DataValueGuid()
            {
                Name = "Guid",
                Value = measureSeriesInfo.Guid
            });
            dataValueCollection.Items.Add(new DataValueString()
            {
                Name = "SerialNumber",
                Value = measureSeriesInfo.SerialNumber
            });
            dataValueCollection.Items.Add(new DataValueString()
            {
                Name = "CatalogNumber",
                Value =  measureSeriesInfo.CatalogNumber
            });

            return dataValueCollection;
        }

        /// <summary>
        /// Result and payload are both MeasureSeries, so no conversion is needed here or in
        /// GetResultData.
        /// </summary>
        public override MeasureSeries ParseResult(InstrumentCommand command, MeasureSeries data)
        {
            return data;
        }

        /// <summary>
        /// Wraps the single collection from Write, which ParseParameterCollection finds again by
        /// its name, MeasureSeriesInfo.
        /// </summary>
        public override ParameterCollection GetParameterCollection(MeasureSeriesInfo argument)
        {
            ParameterCollection parameterCollection = new ParameterCollection();
            parameterCollection.Items.Add(Write(argument));
            return parameterCollection;
        }

        public override MeasureSeriesInfo ParseParameterCollection(ParameterCollection parameters)
        {
            // Passes this as the description context for the WithCheck helpers in
            // ReadMeasureSeriesInfo.
            DataValueCollection measureSeriesInfoDVC = parameters.GetItem<DataValueCollection>("MeasureSeriesInfo");
            return ReadMeasureSeriesInfo(this, measureSeriesInfoDVC);
        }

        protected override MeasureSeries GetResultData(MeasureSeries result)
        {
            return result;
        }
    }
}
