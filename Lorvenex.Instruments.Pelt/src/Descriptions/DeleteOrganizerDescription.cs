/*
 * Maps command 123, DeleteOrganizer, between an optional organizer Guid with an optional name and
 * a parameter collection of DataValue entries named Id and Name.
 */
using System;

using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;


namespace Lorvenex.Instruments.Pelt.Descriptions
{
   /// <summary>Deletes an organizer inside a HDBank, does not affect any organizers loaded on the device!</summary>
   internal class DeleteOrganizerDescription : ClassicCommandDescription<Tuple<Guid?, string>>
   {
      public DeleteOrganizerDescription()
         : base(123, "DeleteOrganizer")
      {
         
      }

      public override ParameterCollection GetParameterCollection(Tuple<Guid?, string> arguments)
      {
         ParameterCollection pc = new ParameterCollection();
         // Each part is added only when it is present, so (null, null) gives an empty collection
         // and either key can name the organizer on its own.
         if (arguments.Item1.HasValue)
            pc.Items.Add(new DataValueGuid() { Name = "Id", Value = arguments.Item1.Value });
         if (arguments.Item2 != null)
            pc.Items.Add(new DataValueString() { Name = "Name", Value = arguments.Item2 });
         return pc;
      }

      public override Tuple<Guid?, string> ParseParameterCollection(ParameterCollection parameters)
      {
         // Both entries are read with the plain getters, not the WithCheck variants the
         // measure-series commands use, because GetParameterCollection can leave either one out.
         return new Tuple<Guid?, string>(parameters.GetValueGuid("Id"), parameters.GetValueString("Name"));
      }

      protected override Tuple<Guid?, string> GetParameterArgument()
      {
         // The sample argument uses a newly generated Guid, so it differs on every call.
         return new Tuple<Guid?, string>(new Guid?(Guid.NewGuid()), "Name");
      }

   }
}
