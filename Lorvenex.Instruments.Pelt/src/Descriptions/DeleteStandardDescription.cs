/*
 * Maps command 104, DeleteStandard, between an optional integer standard id with an optional name
 * and a parameter collection of DataValue entries named Id and Name.
 */
using System;

using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;


namespace Lorvenex.Instruments.Pelt.Descriptions
{
   /// <summary>Deletes a standard inside the HDBank, does not affect standards inside a loaded organizer</summary>
   internal class DeleteStandardDescription : ClassicCommandDescription<Tuple<int?, string>>
   {
      public DeleteStandardDescription()
         : base(104, "DeleteStandard")
      {
         
      }

      public override ParameterCollection GetParameterCollection(Tuple<int?, string> arguments)
      {
         ParameterCollection pc = new ParameterCollection();
         // Each part is added only when it is present, so (null, null) gives an empty collection
         // and either key can identify the standard by itself.
         if (arguments.Item1.HasValue)
            pc.Items.Add(new DataValueInt32() { Name = "Id", Value = arguments.Item1.Value });
         if (arguments.Item2 != null)
            pc.Items.Add(new DataValueString() { Name = "Name", Value = arguments.Item2 });
         return pc;
      }

      public override Tuple<int?, string> ParseParameterCollection(ParameterCollection parameters)
      {
         // Both entries are read with the plain getters rather than the WithCheck variants,
         // because GetParameterCollection can omit either one.
         return new Tuple<int?, string>(parameters.GetValueInt32("Id"), parameters.GetValueString("Name"));
      }

      protected override Tuple<int?, string> GetParameterArgument()
      {
         // The sample argument is id 1 with the literal "Name".
         return new Tuple<int?, string>(new int?(1), "Name");
      }

   }
}
