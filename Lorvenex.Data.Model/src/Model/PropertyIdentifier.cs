/*
 * Matches data values against up to three optional criteria: a numeric id, a predicate and a
 * nested identifier. IsProperty evaluates each criterion that applies and treats one that is unset
 * as passing. It returns true only when at least one criterion was evaluated and none failed.
 * Instances are built from an id and name, from a NumberRange id (which also copies its display
 * texts, and works through implicit conversion), or from a predicate plus an inner identifier.
 */
using Lorvenex.Data.Model;

namespace Lorvenex.Data.Model
{
	using System;

	public class PropertyIdentifier
	{
		public static PropertyIdentifier Empty { get; private set; }

		public PropertyIdentifier InnerIdentifier { get; private set; }
		public System.Func<DataValueBase, bool> Predicate { get; private set; }

		public string Name { get; private set; }

		public int? Id { get; private set; }

		public string Caption { get; private set; }
		public string GroupName { get; private set; }
		public string ShortName { get; private set; }
		public string Description { get; private set; }

		static PropertyIdentifier()
		{
			Empty = new PropertyIdentifier((int?)null, null);
		}

		public PropertyIdentifier(int? id, string name)
		{
			Id = id;
			Name = name;
		}

		public PropertyIdentifier(NumberRange.NumberRangeId id)
		{
			Id = id.Id;

			Name = id.Name;
			Caption = id.Caption;
			GroupName = id.GroupName;
			ShortName = id.ShortName;
			Description = id.Description;
		}

		public static implicit operator PropertyIdentifier(NumberRange.NumberRangeId id) => new PropertyIdentifier(id);

		public PropertyIdentifier(Func<DataValueBase, bool> predicate, PropertyIdentifier innerIdentifier)
		{
			Predicate = predicate;
			InnerIdentifier = innerIdentifier;
		}

		public bool IsProperty(DataValueBase property)
		{
			if (property == null)
				return false;

			bool? isid = null;
			bool? ispred = null;
			bool? isinn = null;

			// The id test runs only when both sides have an id, so a value with a null Id skips it
			// rather than failing.
			if (Id != null && property.Id != null)
			{
				isid = property.Id == Id;
			}

			if (Predicate != null)
			{
				ispred = Predicate(property);
			}

			if (InnerIdentifier != null)
			{
				isinn = InnerIdentifier.IsProperty(property);
			}

			// When no criterion was evaluated the result is false, not a vacuous true; for
			// example, Empty, or an id-only identifier checked against a value with no id.
			if (!isid.HasValue && !ispred.HasValue && !isinn.HasValue)
				return false;

			return (!isid.HasValue || isid == true)
				&& (!ispred.HasValue || ispred == true)
				&& (!isinn.HasValue || isinn == true);
		}
	}
}
