/*
 * Maps the arguments of command 142, DeleteMeasureSeries, between a (name, timestamp, id) tuple
 * and a flat parameter collection with the entries Name, Timestamp and Id. GetParameterCollection
 * writes the three entries and ParseParameterCollection reads them back by the same names, so the
 * names and the tuple order must change together.
 */
using System;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    /// <summary>Delete measure series in memory</summary>
    internal class DeleteMeasureSeriesDescription : ClassicCommandDescription<Tuple<string, DateTimeOffset, int>>
    {
        public DeleteMeasureSeriesDescription()
            : base(142, "DeleteMeasureSeries")
        {
        }

        public override ParameterCollection GetParameterCollection(Tuple<string, DateTimeOffset, int> arguments)
        {
            return new ParameterCollection { Items = {
               new ParameterString { Name = "Name", Value = arguments.Item1 },
               new ParameterDateTime { Name = "Timestamp", Value = arguments.Item2 },
               new ParameterInt32 { Name = "Id", Value = arguments.Item3 },
            }};
        }

        /// <summary>
        /// Each entry is read with the WithCheck getter, which is given this description and the
        /// entry name, and the tuple is rebuilt in Name, Timestamp, Id order.
        /// </summary>
        public override Tuple<string, DateTimeOffset, int> ParseParameterCollection(ParameterCollection parameters)
        {
            var name = parameters.GetValueStringWithCheck(this, "Name");
            var dateTime = parameters.GetValueDateTimeWithCheck(this, "Timestamp");
            var id = parameters.GetValueInt32WithCheck(this, "Id");
            return new Tuple<string, DateTimeOffset, int>(name, dateTime, id);
        }

        protected override Tuple<string, DateTimeOffset, int> GetParameterArgument()
        {
            // The sample argument pairs the literal "Name" and id 0 with the current local time,
            // which the language converts implicitly to DateTimeOffset.
            return new Tuple<string, DateTimeOffset, int>("Name", DateTime.Now, 0);
        }
    }
}
