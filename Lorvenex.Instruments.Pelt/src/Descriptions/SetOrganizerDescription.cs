/*
 * Converts the argument of the SetOrganizer command into a parameter collection and back. The
 * argument is a tuple of an organizer, a list of strings and an optional list of guids. The
 * organizer goes in first, then a "Parameter1List" collection that is always present. A
 * "Parameter2List" collection follows only when guids are given. Parsing finds the organizer by
 * type and the two lists by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    internal class SetOrganizerDescription : ClassicCommandDescription<Tuple<Organizer, List<string>, List<Guid>>>
    {
        public SetOrganizerDescription() : base(122, "SetOrganizer")
        { }


        public override ParameterCollection GetParameterCollection(Tuple<Organizer, List<string>, List<Guid>> argument)
        {
            var collection = new ParameterCollection();

            // A null argument yields an empty collection, with no organizer and no lists.
            if (argument == null)
            {
                return collection;
            }

            collection.Items.Add(argument.Item1);
            DataValueCollection param1 = new DataValueCollection
            {
                Name = "Parameter1List"
            };
            // A null string list is sent as an empty "Parameter1List", so that entry is still
            // written.
            foreach (string strValue in argument.Item2 ?? new List<string>())
            {
                param1.Items.Add(new DataValueString { Value = strValue });
            }
            collection.Items.Add(param1);

            // A null guid list leaves out "Parameter2List" entirely. The parser turns a missing
            // "Parameter2List" into an empty list, so a null list and an empty list both come back
            // as empty.
            if (argument.Item3 != null)
            {
                DataValueCollection param2 = new DataValueCollection
                {
                    Name = "Parameter2List"
                };
                foreach (Guid val in argument.Item3)
                {
                    param2.Items.Add(new DataValueGuid { Value = val });
                }
                collection.Items.Add(param2);
            }

            return collection;
        }

        public override Tuple<Organizer, List<string>, List<Guid>> ParseParameterCollection(ParameterCollection parameters)
        {
            // SingleOrDefault returns null when the collection holds no organizer and throws when
            // it holds more than one.
            Organizer organizer = parameters.Items.OfType<Organizer>().SingleOrDefault();
            var values = parameters.GetItem<DataValueCollection>("Parameter1List").Items.OfType<DataValueString>().Select(v => v.Value).ToList();
            var values2 = parameters.GetItem<DataValueCollection>("Parameter2List")?.Items.OfType<DataValueGuid>().Select(v => v.Value).ToList() ?? new List<Guid>();
            return new Tuple<Organizer, List<string>, List<Guid>>(organizer, values, values2);
        }
    }
}
