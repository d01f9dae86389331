/*
 * Identifies a collection of data values by a predicate, a numeric Id, or both, and can carry a
 * Factory that builds a collection for the identifier. Identifiers come from the public
 * constructors or implicitly from a NumberRange.NumberRangeId, which copies its Id, Name and
 * Description. IsCollection is the matching test, and Empty is a shared instance with every member
 * null.
 */
using System;

namespace Lorvenex.Data.Model
{
	public class PropertyCollectionIdentifier
	{
		/// <summary>
		/// Because its Predicate and Id are null, Empty never matches any collection.
		/// </summary>
		public static PropertyCollectionIdentifier Empty { get; private set; }

		public string Name { get; private set; }
		public string Description { get; private set; }
		public int? Id { get; private set; }
		public Func<DataValueCollectionBase<DataValueBase>, bool> Predicate { get; private set; }
		public Func<PropertyCollectionIdentifier, DataValueCollectionBase<DataValueBase>> Factory { get; internal set; }

		static PropertyCollectionIdentifier()
		{
			Empty = new PropertyCollectionIdentifier();
		}

		private PropertyCollectionIdentifier()
		{
		}

		public PropertyCollectionIdentifier(Func<DataValueCollectionBase<DataValueBase>, bool> predicate, string description)
		{
			Predicate = predicate;
			Description = description;
		}

		public PropertyCollectionIdentifier(Func<DataValueCollectionBase<DataValueBase>, bool> predicate, Func<PropertyCollectionIdentifier, DataValueCollectionBase<DataValueBase>> factory, string description)
		{
			Predicate = predicate;
			Factory = factory;
			Description = description;
		}

		public PropertyCollectionIdentifier(Func<DataValueCollectionBase<DataValueBase>, bool> predicate, Func<PropertyCollectionIdentifier, DataValueCollectionBase<DataValueBase>> factory, string description, int id)
		{
			Predicate = predicate;
			Factory = factory;
			Description = description;
			Id = id;
		}

		/// <summary>
		/// Chains to the NumberRangeId constructor for Id, Name and Description, then adds the
		/// predicate and factory.
		/// </summary>
		public PropertyCollectionIdentifier(NumberRange.NumberRangeId id, Func<DataValueCollectionBase<DataValueBase>, bool> predicate, Func<PropertyCollectionIdentifier, DataValueCollectionBase<DataValueBase>> factory)
			: this(id)
		{
			Predicate = predicate;
			Factory = factory;
		}

		public PropertyCollectionIdentifier(NumberRange.NumberRangeId id)
		{
			Id = id.Id;
			Name = id.Name;
			Description = id.Description;
		}

		public static implicit operator PropertyCollectionIdentifier(NumberRange.NumberRangeId id) => new PropertyCollectionIdentifier(id);

		/// <summary>
		/// The predicate is tried first and receives the collection even when it is null. The Id
		/// check then matches on equal Ids: an identifier with Id 5 matches a collection whose Id
		/// is 5, and null Id or collection never matches.
		/// </summary>
		public bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
		{
			if (Predicate != null && Predicate(collection))
			{
				return true;
			}
			if (collection != null && Id != null && collection.Id == Id)
			{
				return true;
			}
			return false;
		}
	}
}
