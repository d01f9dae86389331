/*
 * Builds and parses the parameters of the SetStandard command, command id 101. The argument holds
 * a standard, an optional measure value and an optional integer sent as "TrafoCatNo". Each
 * optional part is added only when it is non-null, and parsing returns null for any part that is
 * absent.
 */
using System;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    internal class SetStandardDescription : ClassicCommandDescription<Tuple<Standard, MeasureValue, int?>>
    {
        public SetStandardDescription() : base(101, "SetStandard")
        { }

        public override ParameterCollection GetParameterCollection(Tuple<Standard, MeasureValue, int?> argument)
        {
            var collection = new ParameterCollection();

            collection.Items.Add(argument.Item1);

            // Without a measure value, the collection holds only the standard and possibly
            // "TrafoCatNo".
            if (argument.Item2 != null)
            {
                collection.Items.Add(argument.Item2);
            }
            
            if (argument.Item3 != null)
            {
                collection.Items.Add(new ParameterInt32("TrafoCatNo", argument.Item3.Value));
            }

            return collection;
        }

        public override Tuple<Standard, MeasureValue, int?> ParseParameterCollection(ParameterCollection parameters)
        {
            // The standard and the measure value are found by type, and the integer is found by
            // its name. A missing "TrafoCatNo" gives null through the "?." operator.
            return new Tuple<Standard, MeasureValue, int?>(parameters.Items.OfType<Standard>().SingleOrDefault(), 
                parameters.Items.OfType<MeasureValue>().SingleOrDefault(), parameters.GetItem<ParameterInt32>("TrafoCatNo")?.Value);
        }
    }
}
