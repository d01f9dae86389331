/*
 * Maps command 143, DeleteMeasureSeriesList, between a list of (name, timestamp, id) tuples and a
 * nested parameter collection. The outer collection holds one child collection per list entry, and
 * each child carries the same Name, Timestamp and Id entries as the single-series command. Parsing
 * walks those children in order to rebuild the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
   /// <summary>Delete measure series in memory</summary>
   internal class DeleteMeasureSeriesListDescription : ClassicCommandDescription<List<Tuple<string, DateTimeOffset, int>>>
   {
      public DeleteMeasureSeriesListDescription()
         : base(143, "DeleteMeasureSeriesList")
      {
      }

      public override ParameterCollection GetParameterCollection(List<Tuple<string, DateTimeOffset, int>> argument)
      {
         var parameters = new ParameterCollection();

         foreach (var arguments in argument)
         {
            // The child is added to the outer collection before it is filled, and the outer
            // collection holds that same object, so the entries added afterwards still appear in
            // it; an empty input list gives an empty outer collection.
            ParameterCollection parameterCollection = new ParameterCollection();
            parameters.Items.Add(parameterCollection);

            parameterCollection.Items.Add(new ParameterString { Name = "Name", Value = arguments.Item1 });
            parameterCollection.Items.Add(new ParameterDateTime { Name = "Timestamp", Value = arguments.Item2 });
            parameterCollection.Items.Add(new ParameterInt32 { Name = "Id", Value = arguments.Item3 });
         }
         return parameters;
      }

      public override List<Tuple<string, DateTimeOffset, int>> ParseParameterCollection(ParameterCollection parameters)
      {
         List<Tuple<string, DateTimeOffset, int>> resultList = new List<Tuple<string, DateTimeOffset, int>>();

         // Only items that are themselves ParameterCollection are read and any other item is
         // skipped, so an outer collection with no child collections parses to an empty list.
         foreach (var arguments in parameters.Items.OfType<ParameterCollection>())
         {
            var name = arguments.GetValueStringWithCheck(this, "Name");
            var dateTime = arguments.GetValueDateTimeWithCheck(this, "Timestamp");
            var id = arguments.GetValueInt32WithCheck(this, "Id");
            resultList.Add(new Tuple<string, DateTimeOffset, int>(name, dateTime, id));
         }
         return resultList;
      }

      protected override List<Tuple<string, DateTimeOffset, int>> GetParameterArgument()
      {
         // The sample is a one-element list with capacity 1 that holds the same sample tuple as
         // the single-series command.
         return new List<Tuple<string, DateTimeOffset, int>>(1)
         {
            new Tuple<string, DateTimeOffset, int>("Name", DateTime.Now, 0)
         };
      }
   }
}
